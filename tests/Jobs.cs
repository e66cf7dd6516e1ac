/*
 * Runs b4p.exe end to end. Each test copies the program into a fresh temp folder and serves a page
 * from a local HttpListener. It then writes a sett.ini pointing at that page, runs the program
 * under mono and reads values.txt. Start sets the page and settings and launches the program, and
 * OneShot waits for an "off" run to end. Rules calls Other and CEnhancedObject directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Dbasic;
using Xunit;

public class Jobs:IDisposable
{
	string dir=Path.Combine(Path.GetTempPath(),"b4p-"+Guid.NewGuid());
	HttpListener server=new HttpListener();
	string url;
	byte[] page;
	Process program;

	public Jobs()
	{
		Directory.CreateDirectory(dir);
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"b4p.exe"),Path.Combine(dir,"b4p.exe"));
		// Binding port 0 yields a free port number, which is released so HttpListener can take it.
		System.Net.Sockets.TcpListener free=new System.Net.Sockets.TcpListener(IPAddress.Loopback,0);
		free.Start();
		url="http://127.0.0.1:"+((IPEndPoint)free.LocalEndpoint).Port+"/";
		free.Stop();
		server.Prefixes.Add(url);
		server.Start();
		new Thread(delegate()
		{
			try
			{
				while(true)
				{
					// Each request gets the current page bytes, so tests can swap page while the
					// program runs; Close makes GetContext throw, which ends the loop.
					HttpListenerContext c=server.GetContext();
					c.Response.OutputStream.Write(page,0,page.Length);
					c.Response.Close();
				}
			}catch{}
		}){IsBackground=true}.Start();
	}
	public void Dispose()
	{
		// Every test in Jobs calls Start, so program is set by now.
		if(!program.HasExited)
			program.Kill();
		server.Close();
		Directory.Delete(dir,true);
	}
	void Start(string html,int codepage,string interval,params string[] entries)
	{
		page=Encoding.GetEncoding(codepage).GetBytes(html);
		// Lines are url, code page, interval ("off" for a single run), seconds, entry count, then
		// entries of prefix, start marker and end marker joined by "+&+".
		File.WriteAllText(Path.Combine(dir,"sett.ini"),url+" 'page\n"+codepage+" 'code page\n"+interval+" 'interval\n1 'seconds\n"+entries.Length+" 'entries\n"+string.Join("\n",entries)+"\n");
		program=Process.Start(new ProcessStartInfo("mono","\""+Path.Combine(dir,"b4p.exe")+"\""){UseShellExecute=false});
	}
	string[] OneShot()
	{
		Assert.True(program.WaitForExit(30000),"the program did not end by itself");
		return File.ReadAllLines(Path.Combine(dir,"values.txt"));
	}
	[Fact]
	public void OneShotRunWritesValuesAndEnds()
	{
		Start("<td>x</td><td id=\"eur\">1.0842</td>",65001,"off","EUR: +&+<td id=\"eur\">+&+</td>+&+","USD: +&+<td id=\"usd\">+&+</td>+&+");
		// The page has no usd marker, so that entry reports "Out of Range".
		Assert.Equal(new[]{"EUR: 1.0842","USD: Out of Range"},OneShot());
	}
	[Fact]
	public void PeriodicRefreshRewritesValues()
	{
		Start("<b>1</b>",65001,"0.02","N: +&+<b>+&+</b>+&+");
		foreach(string value in new[]{"1","2"})
		{
			string text="";
			// Polls up to 150 × 200 ms = 30 s; a file mid-write may throw IOException or begin
			// with a BOM.
			for(int i=0;i<150 && text!="N: "+value+"\n";i++)
			{
				Thread.Sleep(200);
				try
				{
					text=File.ReadAllText(Path.Combine(dir,"values.txt")).TrimStart('\uFEFF');
				}catch(IOException){}
			}
			Assert.Equal("N: "+value+"\n",text);
			// After "1" is seen, the served page changes so a later refresh must write "2".
			page=Encoding.UTF8.GetBytes("<b>2</b>");
		}
		Assert.False(program.HasExited);
	}
	[Fact]
	public void CodePageDecodesThePage()
	{
		// The page is encoded in code page 1251, so the Cyrillic returns only if the program
		// decodes with the configured code page.
		Start("<b>Курс</b>",1251,"off","Rate: +&+<b>+&+</b>+&+");
		Assert.Equal(new[]{"Rate: Курс"},OneShot());
	}
	[Fact]
	public void AlarmIconIsLoaded()
	{
		using(FileStream f=File.Create(Path.Combine(dir,"alarm.ico")))
			SystemIcons.Exclamation.Save(f);
		Start("<b>1</b>",65001,"off","N: +&+<b>+&+</b>+&+");
		Assert.Equal(new[]{"N: 1"},OneShot());
	}
}
public class Rules
{
	[Fact]
	public void OtherReportsBadRangesAndLowerCaseBooleans()
	{
		Other other=new Other(null);
		Assert.Throws<ArgumentOutOfRangeException>(()=>other.SubString("no separator",0,-1));
		Assert.Equal("false",other.GetStringFromObject(false));
	}
	[Fact]
	public void RunTimeEventsBindHandlersOfOtherTypes()
	{
		// The constructor is skipped; AddRunTimeEvent reads only htSubs.
		b4p b=(b4p)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(b4p));
		b.htSubs=new System.Collections.Hashtable();
		ManualResetEvent run=new ManualResetEvent(false);
		b.htSubs["elapsed"]=(b4p.del0)delegate{run.Set();return "";};
		System.Timers.Timer timer=new System.Timers.Timer(1);
		timer.AutoReset=false;
		new CEnhancedObject(b).AddRunTimeEvent(timer,"timer","Elapsed","elapsed");
		timer.Start();
		Assert.True(run.WaitOne(5000));
	}
}
