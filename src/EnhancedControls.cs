/*
 * Wraps a WinForms form and timer around one b4p instance. The form draws on a bitmap sized at
 * construction, and after AddEvents, disposing the shown form closes the program. The timer's
 * AddEvents binds Tick to the sub stored under name+"_tick", so name must be set first.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName,string subName);
	}
	public class CEnhancedForm:Form
	{
		b4p b4p;
		public string name;
		public Graphics graphics;
		public CEnhancedForm(b4p b4p)
		{
			this.b4p=b4p;
			BackgroundImage=new Bitmap(Width,Height);
			graphics=Graphics.FromImage(BackgroundImage);
		}
		public void AddEvents()
		{
			Disposed+=delegate
			{
				if(this==b4p.shownForm)
					b4p.CloseProgram();
			};
		}
		public void show()
		{
			// The first form becomes both main and shown form without Show being called here;
			// later forms are shown at once.
			if(b4p.mainForm==null)
				b4p.mainForm=b4p.shownForm=this;
			else
				Show();
		}
	}
	public class CEnhancedTimer:Timer
	{
		b4p b4p;
		public string name;
		public CEnhancedTimer(b4p b4p)
		{
			this.b4p=b4p;
		}
		public void AddEvents()
		{
			if(b4p.htSubs.Contains(name+"_tick"))
				Tick+=delegate
				{
					((b4p.del0)b4p.htSubs[name+"_tick"])();
				};
		}
	}
}
