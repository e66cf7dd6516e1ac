/*
 * Polls a web page and reports values cut out of it in a device notification, driven by a settings
 * file beside the executable. The constructor builds the form and timer (initialize), resets the
 * module variables (_globals), then runs __mainmodule_app_start, which reads sett.ini
 * (__mainmodule_readsett) and calls __mainmodule_getpage. __mainmodule_getpage fetches the page
 * and writes one "comment + value" line per configured key pair to values.txt. When the interval
 * setting is "off", app_start shows values.txt in a notification and arms the timer, whose tick
 * then closes the program. Controls and open streams are tracked by name in htControls and
 * htStreams, which CloseProgram empties.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Text;
using Dbasic;
using Dbasic.EnhancedControls;
using HTTP;
using System.Globalization;

namespace Dbasic
{
	public class b4p
	{
		public Color transColor=Color.Violet;
		public SolidBrush foreBrush=new SolidBrush(Color.Violet);
		/// <summary>
		/// Named subs registered in initialize, each stored as a del0 delegate.
		/// </summary>
		public Hashtable htSubs=new Hashtable();
		/// <summary>
		/// Controls by name; ShowError and CloseProgram walk it to pause, close or dispose them.
		/// </summary>
		public Hashtable htControls=new Hashtable();
		public ASCIIEncoding ae=new ASCIIEncoding();
		public CEnhancedForm mainForm;
		public CEnhancedForm shownForm;
		public CEnhancedObject CEnhancedObject;
		public string sender="";
		/// <summary>
		/// Open streams by handle name, such as "_mainmodule_c"; every reader or writer is closed
		/// and removed here once finished.
		/// </summary>
		public Hashtable htStreams=new Hashtable();
		public System.Collections.CaseInsensitiveComparer caseNotCompare;
		public System.Collections.Comparer caseCompare;
		public CCompareNumbers numbersCompare;
		/// <summary>
		/// Set once the user declines to continue or the program closes; after that ShowError
		/// returns true without prompting.
		/// </summary>
		public bool quitFlag=false;
		Random rnd=new Random();
		Other Other;
		/// <summary>
		/// Saved local values a sub restores when it re-enters itself after an error.
		/// </summary>
		string []localVars;
		public static CultureInfo cul=new CultureInfo("en-US", false);
		public string dateFormat;
		public string timeFormat;
		public string b4pdir;
		private string cPPC;
		public System.Threading.Thread tdRunning;
		public System.Exception lastError;
		private string[] var__mainmodule_args;
		private CEnhancedForm __mainmodule_main;
		private CEnhancedTimer __mainmodule_t1;
		private ControlsExDevice.Notification __mainmodule_notif;
		private HTTP.WebResponse __mainmodule_response;
		private HTTP.WebRequest __mainmodule_request;
		private Door.Object __mainmodule_formex;
		private ControlsExDevice.IconList __mainmodule_iconlist;
		private object var__mainmodule_index1;
		private object var__mainmodule_index2;
		private object var__mainmodule_coments;
		private object var__mainmodule_values;
		/// <summary>
		/// Non-zero while __mainmodule_readsett re-enters itself to handle an error; 1 selects the
		/// settings-error branch.
		/// </summary>
		private int err__mainmodule_readsett;
		private int err__mainmodule_getpage;
		/// <summary>
		/// "1" once the notification is shown, so the next timer tick closes the program.
		/// </summary>
		private string var__mainmodule_endapp="";
		private string var__mainmodule_sadr="";
		private string var__mainmodule_stimer="";
		private string var__mainmodule_scodepage="";
		/// <summary>
		/// Polling interval in minutes read from sett.ini, or "off" to show the result once and
		/// exit.
		/// </summary>
		private string var__mainmodule_sint="";
		private static void Main(string[] args)
		{
			new b4p(args);
		}	
		public b4p(string[] args)
		{
      try{
  			CEnhancedObject=new CEnhancedObject(this);
		  	Other=new Other(this);
				dateFormat="MM/dd/yyyy";
				timeFormat="HH:mm";
				tdRunning=System.Threading.Thread.CurrentThread;
				// CodeBase is a URI, so the directory starts with "file:"; that prefix and the
				// leading backslashes are stripped below to get a plain path.
				b4pdir=Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
				cPPC="true";
				if(b4pdir.StartsWith("file:"))
				{
					b4pdir=b4pdir.Remove(0,5).TrimStart('\\');
					if(Environment.OSVersion.Platform!=PlatformID.WinCE)
					{
						cPPC="false";
					}
				}
        var__mainmodule_args=args;
				// Order matters: initialize creates the main form and timer that app_start and
				// readsett use, and _globals resets the variables before app_start reads them.
				initialize();
				_globals();
				__mainmodule_app_start();
			// The message loop runs only if a form was set as shownForm; otherwise the constructor
			// returns and the program ends.
			if(shownForm!=null)
				Application.Run(shownForm);
      }catch(Exception ex)
      {
        MessageBox.Show("Error loading program.\n"+ex.Message,"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Error);
      }
		}
		private void AddRuntimeEvent(string name,string eventName,string subName)
		{
			if(htControls[name] is IEnhancedControl)
				((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName,subName);
			else
				CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
		}
		/// <summary>
		/// Treats "" and "0" as equal in either order, so CompareEqual("", "0") and
		/// CompareEqual("0", "") are true; any other pair compares as plain strings.
		/// </summary>
		public bool CompareEqual(string lSide,string rSide)
		{
			if(lSide=="" && rSide=="0" || lSide=="0" && rSide=="")
				return true;
			return lSide==rSide;
		}
		/// <summary>
		/// One-sided version: only an empty left side matches a right side of "0".
		/// </summary>
		public bool LCompareEqual(string lSide,string rSide)
		{
			if(lSide=="" && rSide=="0")
				return true;
			return lSide==rSide;
		}
		/// <summary>
		/// One-sided version: only a left side of "0" matches an empty right side.
		/// </summary>
		public bool RCompareEqual(string lSide,string rSide)
		{
			if(lSide=="0" && rSide=="")
				return true;
			return lSide==rSide;
		}
		/// <summary>
		/// Returns true when the program is quitting and false when the user chooses to continue.
		/// </summary>
		public bool ShowError(Exception ex,string subName)
		{
			System.Windows.Forms.Cursor.Current=Cursors.Default;
			if(quitFlag)
				return true;
			ArrayList al=new ArrayList();
			object o;
			// Enabled timers are stopped while the dialog is open and remembered in al, so
			// choosing Yes restarts exactly those timers.
			foreach(DictionaryEntry de in htControls)
			{
				o=de.Value;
				if(o is Timer)
				if(((Timer)o).Enabled)
				{
					((Timer)o).Enabled=false;
					al.Add(o);
				}
			}
			if(MessageBox.Show("An error occurred on sub "+subName+".\r\n\r\n"+ex.Message+"\r\nContinue?","Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.No)
			{
				quitFlag=true;
				if(mainForm!=null)
					mainForm.Close();
				return true;
			}else
			{
				foreach(Timer o1 in al)
				{
					o1.Enabled=true;
				}
				return false;
			}
		}
		public void CloseProgram()
		{
			quitFlag=true;
			shownForm=null;
			// Closes every stream, closes each form except mainForm, stops timers and disposes
			// anything disposable; a failing Dispose is ignored so cleanup goes on.
			if(CEnhancedObject.htShemotAzamim!=null)
				CEnhancedObject.htShemotAzamim.Clear();
			foreach(DictionaryEntry de in htStreams)
			{
				((IStream)de.Value).Close();
			}
			htStreams.Clear();
			object o;
			foreach(DictionaryEntry de in htControls)
			{
				o=de.Value;
				if(o is CEnhancedForm && o!=mainForm)
				{
					((CEnhancedForm)o).Close();
				}else
					if(o is Timer)
				{
					((Timer)o).Enabled=false;
				}
				try{
					if(o!=null && o is IDisposable)
						((IDisposable)o).Dispose();
				}catch{}
			}
			htControls.Clear();
			System.GC.Collect();
			Cursor.Current=Cursors.Default;
		}
		private string _globals()
		{
			var__mainmodule_sadr="";
			var__mainmodule_sint="";
			var__mainmodule_endapp="0";
			var__mainmodule_stimer="";
			var__mainmodule_scodepage="";
			var__mainmodule_index1=new string[0];
			var__mainmodule_index2=new string[0];
			var__mainmodule_coments=new string[0];
			var__mainmodule_values=new string[0];
			return "";
		}
		private string __mainmodule_app_start()
		{
			string text="";
			try{
				// The Boolean is compared as its lowercase text, so "false" means sett.ini is
				// absent from the program directory.
				if(System.IO.File.Exists(Path.Combine(b4pdir,"sett.ini")).ToString(cul).ToLower(cul)=="false")
				{
					MessageBox.Show("Settings not found!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					if(mainForm!=null)
						mainForm.Close();
					else
						this.CloseProgram();
					return "";
				}
				this.__mainmodule_readsett();
				this.__mainmodule_getpage();
				// var__mainmodule_sint is not changed inside the loop, so any value other than
				// "off" repeats getpage forever at that interval; e.g. "5" sleeps 5 × 60000 =
				// 300000 ms between fetches, and "" sleeps 0.
				while(!this.LCompareEqual(var__mainmodule_sint,(@"off").ToLower(cul)))
				{
					System.Threading.Thread.Sleep((int)(((var__mainmodule_sint=="")?0:double.Parse(var__mainmodule_sint,cul))*60000));
					this.__mainmodule_getpage();
				}
				// Reached only when the interval is "off": the saved values are shown once, then
				// the timer ends the program.
				if(this.LCompareEqual(var__mainmodule_sint,(@"off").ToLower(cul)))
				{
					htStreams.Add("_mainmodule_c",new CStreamReader(System.IO.Path.Combine(b4pdir,"values.txt"),System.Text.Encoding.UTF8));
					text=((StreamReader)htStreams["_mainmodule_c"]).ReadToEnd();
					if(htStreams.Contains("_mainmodule_c"))
					{
						((IStream)htStreams["_mainmodule_c"]).Close();
						htStreams.Remove("_mainmodule_c");
						GC.Collect();
					}
					// Line breaks in values.txt become <br/> for the notification text.
					__mainmodule_notif.Text=text.Replace("\r\n",@"<br/>");
					// The timer setting is in seconds: "10" gives an Interval of 10000 ms.
					__mainmodule_t1.Interval=(int)(((var__mainmodule_stimer=="")?0:double.Parse(var__mainmodule_stimer,cul))*1000);
					// Marks that the next tick should close the program instead of hiding the
					// form.
					var__mainmodule_endapp="1";
					__mainmodule_notif.Visible=bool.Parse((@"true").ToLower(cul));
					__mainmodule_t1.Enabled=bool.Parse((@"true").ToLower(cul));
				}
				return "";
			}catch(Exception ex){
				ShowError(ex,"__mainmodule_app_start");
				return "";
			}
		}
		/// <summary>
		/// sett.ini holds, in order, the address, code page, interval, timer and entry-count lines,
		/// each cut before its first " '" comment marker, followed by one line per entry.
		/// </summary>
		private string __mainmodule_readsett()
		{
			string countRaw="";
			string index="";
			string timerRaw="";
			string line="";
			string intervalRaw="";
			string addressRaw="";
			string entry="";
			string codepageRaw="";
			string entryRaw="";
			string sepPos="";
			int errState=0;
			double last,counter;
			try{
				// Re-entry after an error: the locals are restored from localVars, and state 1
				// closes the settings stream, reports the error and closes the program.
				if(err__mainmodule_readsett>0)
				{
					sepPos=localVars[9];
					entryRaw=localVars[8];
					codepageRaw=localVars[7];
					entry=localVars[6];
					addressRaw=localVars[5];
					intervalRaw=localVars[4];
					line=localVars[3];
					timerRaw=localVars[2];
					index=localVars[1];
					countRaw=localVars[0];
					if(err__mainmodule_readsett==1)
					{
						err__mainmodule_readsett=0;
						if(htStreams.Contains("_mainmodule_c"))
						{
							((IStream)htStreams["_mainmodule_c"]).Close();
							htStreams.Remove("_mainmodule_c");
							GC.Collect();
						}
						MessageBox.Show("Reading of settings error!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						if(mainForm!=null)
							mainForm.Close();
						else
							this.CloseProgram();
						return "";
					}
				}
				// From here on an exception is not passed to ShowError; the catch saves the locals
				// and re-enters this method instead.
				errState=1;
				htStreams.Add("_mainmodule_c",new CStreamReader(System.IO.Path.Combine(b4pdir,"sett.ini"),System.Text.Encoding.UTF8));
				addressRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
				// A missing line becomes "@eof@" so the string calls below do not get null.
				line=(addressRaw==null?@"@eof@":addressRaw);
				var__mainmodule_sadr=Other.SubString(line,0,line.IndexOf(@" '",0));
				codepageRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
				line=(codepageRaw==null?@"@eof@":codepageRaw);
				var__mainmodule_scodepage=Other.SubString(line,0,line.IndexOf(@" '",0));
				intervalRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
				line=(intervalRaw==null?@"@eof@":intervalRaw);
				var__mainmodule_sint=Other.SubString(line,0,line.IndexOf(@" '",0));
				timerRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
				line=(timerRaw==null?@"@eof@":timerRaw);
				var__mainmodule_stimer=Other.SubString(line,0,line.IndexOf(@" '",0));
				htControls.Remove("__mainmodule_notif");
				this.__mainmodule_notif=new ControlsExDevice.Notification();
				htControls.Add("__mainmodule_notif",__mainmodule_notif);
				if(!CEnhancedObject.htShemotAzamim.Contains(__mainmodule_notif))
					CEnhancedObject.htShemotAzamim.Add(__mainmodule_notif,"__mainmodule_notif");
				// One more than the timer setting, e.g. "10" gives 11.
				__mainmodule_notif.InitialDuration=(int)(((var__mainmodule_stimer=="")?0:double.Parse(var__mainmodule_stimer,cul))+1);
				__mainmodule_notif.Caption=@"Created by Ralredor";
				// The icon list is built and set as the notification icon only when alarm.ico
				// exists.
				if(System.IO.File.Exists(Path.Combine(b4pdir,"alarm.ico")).ToString(cul).ToLower(cul)==@"true")
				{
					htControls.Remove("__mainmodule_iconlist");
					this.__mainmodule_iconlist=new ControlsExDevice.IconList();
					htControls.Add("__mainmodule_iconlist",this.__mainmodule_iconlist);
					if(!CEnhancedObject.htShemotAzamim.Contains(this.__mainmodule_iconlist))
						CEnhancedObject.htShemotAzamim.Add(this.__mainmodule_iconlist,"__mainmodule_iconlist");
					htStreams.Add("_mainmodule_c2",new CStreamRandom(System.IO.Path.Combine(b4pdir,"alarm.ico"),System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite));
					this.__mainmodule_iconlist.Add(((Stream)htStreams["_mainmodule_c2"]));
					if(htStreams.Contains("_mainmodule_c2"))
					{
						((IStream)htStreams["_mainmodule_c2"]).Close();
						htStreams.Remove("_mainmodule_c2");
						GC.Collect();
					}
					__mainmodule_notif.Icon=__mainmodule_iconlist.Item(0);
				}
				countRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
				line=(countRaw==null?@"@eof@":countRaw);
				line=Other.SubString(line,0,line.IndexOf(@" '",0));
				// All four arrays get the entry count from sett.ini; an empty count gives length
				// 0, last becomes -1 and the loop below is skipped.
				var__mainmodule_index1=new string[(int)((line=="")?0:double.Parse(line,cul))];
				var__mainmodule_index2=new string[(int)((line=="")?0:double.Parse(line,cul))];
				var__mainmodule_coments=new string[(int)((line=="")?0:double.Parse(line,cul))];
				var__mainmodule_values=new string[(int)((line=="")?0:double.Parse(line,cul))];
				index="0";
				last=((line=="")?0:double.Parse(line,cul))-1;
				counter=double.Parse(index,cul);
				while(counter<=last)
				{
					entryRaw=((StreamReader)htStreams["_mainmodule_c"]).ReadLine();
					entry=(entryRaw==null?@"@eof@":entryRaw);
					// Each entry is "comment+&+startKey+&+endKey+&+". For "Temp: +&+<b>+&+</b>+&+"
					// the first separator is at 6, so the comment is "Temp: "; the second is at
					// 12, giving startKey from 9 with length 12-6-3=3, "<b>"; the third is at 19,
					// giving endKey from 15 with length 4, "</b>".
					sepPos=entry.IndexOf(@"+&+",0).ToString(cul);
					int item=(int)((index=="")?0:double.Parse(index,cul));
					double separator=(sepPos=="")?0:double.Parse(sepPos,cul);
					((string[])var__mainmodule_coments)[item]=Other.SubString(entry,0,(int)separator);
					((string[])var__mainmodule_index1)[item]=Other.SubString(entry,(int)(separator+3),(int)(entry.IndexOf(@"+&+",(int)(separator+1))-separator-3));
					sepPos=(entry.IndexOf(@"+&+",(int)(separator+1))+3d).ToString(cul);
					separator=(sepPos=="")?0:double.Parse(sepPos,cul);
					((string[])var__mainmodule_index2)[item]=Other.SubString(entry,(int)separator,(int)(entry.IndexOf(@"+&+",(int)(separator+1))-separator));
					((string[])var__mainmodule_values)[item]=@"not downloaded yet";
					counter=counter+1;
					index=counter.ToString(cul);
				}
				if(htStreams.Contains("_mainmodule_c"))
				{
					((IStream)htStreams["_mainmodule_c"]).Close();
					htStreams.Remove("_mainmodule_c");
					GC.Collect();
				}
				htControls.Remove("__mainmodule_formex");
				this.__mainmodule_formex=new Door.Object(bool.Parse((@"false").ToLower(cul)));
				htControls.Add("__mainmodule_formex",__mainmodule_formex);
				if(!CEnhancedObject.htShemotAzamim.Contains(__mainmodule_formex))
					CEnhancedObject.htShemotAzamim.Add(__mainmodule_formex,"__mainmodule_formex");
				__mainmodule_formex.FromControl(CEnhancedObject.GetControlStringOrRef("mainmodule",@"main"));
				// Border style 0 and a 1×1 size make the main form borderless and almost
				// invisible.
				__mainmodule_formex.SetProperty(@"FormBorderStyle",(@"0").ToLower(cul));
				__mainmodule_formex.SetProperty(@"Width",(@"1").ToLower(cul));
				__mainmodule_formex.SetProperty(@"Height",(@"1").ToLower(cul));
				// With the 50 ms interval set in initialize, the tick soon hides the form; getpage
				// turns the timer off again when it starts.
				__mainmodule_t1.Enabled=bool.Parse((@"true").ToLower(cul));
				__mainmodule_main.show();
				return "";
			}catch(Exception ex){
				if(errState>0)
				{
					lastError=ex;
					err__mainmodule_readsett=errState;
					string[]evalVars=new string[10];
					evalVars[0]=countRaw;
					evalVars[1]=index;
					evalVars[2]=timerRaw;
					evalVars[3]=line;
					evalVars[4]=intervalRaw;
					evalVars[5]=addressRaw;
					evalVars[6]=entry;
					evalVars[7]=codepageRaw;
					evalVars[8]=entryRaw;
					evalVars[9]=sepPos;
					localVars=evalVars;
					return __mainmodule_readsett();
				}
				ShowError(ex,"__mainmodule_readsett");
				return "";
			}
		}
		private string __mainmodule_t1_tick()
		{
			string visible="";
			try{
				// The timer is stopped on every tick and restarted only when the form still had to
				// be hidden.
				__mainmodule_t1.Enabled=bool.Parse((@"false").ToLower(cul));
				// Set by app_start once the notification is shown, so this tick, stimer seconds
				// later, closes the program.
				if(this.LCompareEqual(var__mainmodule_endapp,(@"1").ToLower(cul)))
				{
					if(mainForm!=null)
						mainForm.Close();
					else
						this.CloseProgram();
					return "";
				}
				visible=Other.GetStringFromObject(__mainmodule_formex.GetProperty(@"Visible"));
				if(this.LCompareEqual(visible,@"true"))
				{
					__mainmodule_formex.SetProperty(@"Visible",@"false");
					__mainmodule_t1.Enabled=bool.Parse((@"true").ToLower(cul));
				}
				return "";
			}catch(Exception ex){
				ShowError(ex,"__mainmodule_t1_tick");
				return "";
			}
		}
		private string __mainmodule_getpage()
		{
			string startKey="";
			string index="";
			string startPos="";
			string page="";
			string valueText="";
			string endPos="";
			string comment="";
			string endKey="";
			int errState=0;
			double last,counter;
			try{
				// Re-entry after an error: the locals are restored, and state 1 only clears the
				// flag and returns, so a failed fetch or write skips this round and any open
				// values.txt writer stays in htStreams.
				if(err__mainmodule_getpage>0)
				{
					endKey=localVars[7];
					comment=localVars[6];
					endPos=localVars[5];
					valueText=localVars[4];
					page=localVars[3];
					startPos=localVars[2];
					index=localVars[1];
					startKey=localVars[0];
					if(err__mainmodule_getpage==1)
					{
						err__mainmodule_getpage=0;
						return "";
					}
				}
				__mainmodule_t1.Enabled=bool.Parse((@"false").ToLower(cul));
				errState=1;
				htControls.Remove("__mainmodule_request");
				// The code page from sett.ini is passed as an integer, 0 when empty; the same
				// value is used for the response below.
				this.__mainmodule_request=new HTTP.WebRequest(var__mainmodule_sadr,((int)(((var__mainmodule_scodepage=="")?0:double.Parse(var__mainmodule_scodepage,cul)))));
				htControls.Add("__mainmodule_request",__mainmodule_request);
				if(!CEnhancedObject.htShemotAzamim.Contains(__mainmodule_request))
					CEnhancedObject.htShemotAzamim.Add(__mainmodule_request,"__mainmodule_request");
				// The request timeout value is 120000.
				__mainmodule_request.TimeOut=120000;
				htControls.Remove("__mainmodule_response");
				this.__mainmodule_response=new HTTP.WebResponse((int)(((var__mainmodule_scodepage=="")?0:double.Parse(var__mainmodule_scodepage,cul))));
				htControls.Add("__mainmodule_response",__mainmodule_response);
				if(!CEnhancedObject.htShemotAzamim.Contains(__mainmodule_response))
					CEnhancedObject.htShemotAzamim.Add(__mainmodule_response,"__mainmodule_response");
				__mainmodule_response.Value=__mainmodule_request.GetResponse();
				page=__mainmodule_response.GetString();
				__mainmodule_response.Close();
				// values.txt is rewritten with one line per entry in each round.
				htStreams.Add("_mainmodule_c",new CStreamWriter(System.IO.Path.Combine(b4pdir,"values.txt"),false,System.Text.Encoding.UTF8));
				index=@"0";
				last=((System.Array)var__mainmodule_index1).GetLength(0)-1;
				counter=double.Parse(index,cul);
				while(counter<=last)
				{
					int item=(int)((index=="")?0:double.Parse(index,cul));
					startKey=((string[])var__mainmodule_index1)[item];
					// endKey is searched only after the end of startKey. For page "x<b>21</b>"
					// startKey "<b>" is at 1, endKey is searched from 4 and found at 6, so the
					// value starts at 4 with length 6-1-3=2, "21".
					startPos=page.IndexOf(startKey==null?"":startKey,0).ToString(cul);
					endKey=((string[])var__mainmodule_index2)[item];
					endPos=page.IndexOf(endKey==null?"":endKey,(int)(((startPos=="")?0:double.Parse(startPos,cul))+(startKey==null?"":startKey).Length)).ToString(cul);
					// Positions are kept as strings, so "not found" is the text "-1"; if either
					// key is missing the value becomes "Out of Range".
					if(!this.LCompareEqual(startPos,(-1d).ToString(cul)) && !this.LCompareEqual(endPos,(-1d).ToString(cul)))
					{
						double start=(startPos=="")?0:double.Parse(startPos,cul);
						double end=(endPos=="")?0:double.Parse(endPos,cul);
						((string[])var__mainmodule_values)[item]=Other.SubString(page,(int)(start+(startKey==null?"":startKey).Length),(int)(end-start-(startKey==null?"":startKey).Length));
					}
					else
					{
						((string[])var__mainmodule_values)[item]=@"Out of Range";
					}
					comment=((string[])var__mainmodule_coments)[item];
					valueText=((string[])var__mainmodule_values)[item];
					((StreamWriter)htStreams[@"_mainmodule_c"]).WriteLine((comment==null?"":comment)+(valueText==null?"":valueText));
					counter=counter+1;
					index=counter.ToString(cul);
				}
				if(htStreams.Contains("_mainmodule_c"))
				{
					((IStream)htStreams["_mainmodule_c"]).Close();
					htStreams.Remove("_mainmodule_c");
					GC.Collect();
				}
				return "";
			}catch(Exception ex){
				if(errState>0)
				{
					lastError=ex;
					err__mainmodule_getpage=errState;
					string[]evalVars=new string[8];
					evalVars[0]=startKey;
					evalVars[1]=index;
					evalVars[2]=startPos;
					evalVars[3]=page;
					evalVars[4]=valueText;
					evalVars[5]=endPos;
					evalVars[6]=comment;
					evalVars[7]=endKey;
					localVars=evalVars;
					return __mainmodule_getpage();
				}
				ShowError(ex,"__mainmodule_getpage");
				return "";
			}
		}
		public delegate string del0();
		public delegate string del1(string a);
		public delegate string del2(string a,string b);
		public delegate string del3(string a,string b,string c);
		/// <summary>
		/// Registers the four subs by name, then creates the main form and the timer, which starts
		/// disabled with a 50 ms interval.
		/// </summary>
		private void initialize()
		{
		htSubs.Add("__mainmodule_getpage",(del0)__mainmodule_getpage);
		htSubs.Add("__mainmodule_t1_tick",(del0)__mainmodule_t1_tick);
		htSubs.Add("__mainmodule_readsett",(del0)__mainmodule_readsett);
		htSubs.Add("__mainmodule_app_start",(del0)__mainmodule_app_start);
			__mainmodule_main=new CEnhancedForm(this);
			__mainmodule_main.name="__mainmodule_main";
			__mainmodule_main.Text=@"";
			__mainmodule_main.BackColor=Color.FromArgb(-2302756);
			// Paints the form's drawing surface with its back colour so it starts filled.
			__mainmodule_main.graphics.FillRectangle(new SolidBrush(__mainmodule_main.BackColor),0,0,__mainmodule_main.Width,__mainmodule_main.Height);
			__mainmodule_main.AddEvents();
			htControls.Add("__mainmodule_main",__mainmodule_main);

			__mainmodule_t1=new CEnhancedTimer(this);
			__mainmodule_t1.name="__mainmodule_t1";
			__mainmodule_t1.Enabled=false;
			__mainmodule_t1.Interval=50;
			__mainmodule_t1.AddEvents();
			htControls.Add("__mainmodule_t1",__mainmodule_t1);
		}
	}
}
