// Stand-in for the Basic4ppc ControlsExDevice library (ControlsExDevice.dll): the device's notification bubble,
// here a small window at the bottom right of the screen showing caption, icon and text, and a list of icons.
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ControlsExDevice
{
	public class Notification:System.IDisposable
	{
		Form form=new Form();
		Timer timer=new Timer();
		string text="";
		Icon icon;
		public int InitialDuration;
		public Notification()
		{
			form.FormBorderStyle=FormBorderStyle.None;
			form.StartPosition=FormStartPosition.Manual;
			form.ShowInTaskbar=false;
			form.TopMost=true;
			form.BackColor=SystemColors.Info;
			form.Size=new Size(260,120);
			form.Location=Screen.PrimaryScreen.WorkingArea.Location+Screen.PrimaryScreen.WorkingArea.Size-form.Size;
			form.Paint+=delegate(object sender,PaintEventArgs e)
			{
				if(icon!=null)
					e.Graphics.DrawIcon(icon,new Rectangle(6,6,16,16));
				e.Graphics.DrawString(form.Text,new Font(form.Font,FontStyle.Bold),Brushes.Black,28,6);
				e.Graphics.DrawString(text,form.Font,Brushes.Black,new RectangleF(6,28,248,86));
			};
			timer.Tick+=delegate
			{
				Visible=false;
			};
		}
		public string Caption
		{
			set
			{
				form.Text=value;
			}
		}
		public string Text
		{
			set
			{
				text=value.Replace("<br/>","\n");
				form.Invalidate();
			}
		}
		public Icon Icon
		{
			set
			{
				form.Icon=icon=value;
			}
		}
		public bool Visible
		{
			set
			{
				timer.Interval=InitialDuration*1000;
				form.Visible=timer.Enabled=value;
			}
		}
		public void Dispose()
		{
			timer.Dispose();
			form.Dispose();
		}
	}
	public class IconList
	{
		ArrayList icons=new ArrayList();
		public void Add(Stream stream)
		{
			icons.Add(new Icon(stream));
		}
		public Icon Item(int index)
		{
			return (Icon)icons[index];
		}
	}
}
