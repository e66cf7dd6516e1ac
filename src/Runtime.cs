/*
 * Looks up controls and binds events by name against a b4p instance's tables, converts values
 * using b4p.cul, sorts strings as numbers, and marks readers, writers and random-access files with
 * IStream so one type can close them.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Dbasic
{
	public class CEnhancedObject
	{
		b4p b4p;
		public Hashtable htShemotAzamim=new Hashtable();
		public CEnhancedObject(b4p b4p)
		{
			this.b4p=b4p;
		}
		public object GetControlStringOrRef(string module,string name)
		{
			// Keys join module and name, so module "main" and name "btn" read "__main_btn"; an
			// unknown key gives null from the Hashtable.
			return b4p.htControls["__"+module+"_"+name];
		}
		public void AddRunTimeEvent(object control,string name,string eventName,string subName)
		{
			System.Reflection.EventInfo ei=control.GetType().GetEvent(eventName);
			EventHandler eh=delegate
			{
				((b4p.del0)b4p.htSubs[subName])();
			};
			// Rebuilding the delegate for the event's own handler type lets events that are not
			// plain EventHandler, such as System.Timers Elapsed, take this handler.
			ei.AddEventHandler(control,Delegate.CreateDelegate(ei.EventHandlerType,eh.Target,eh.Method));
		}
	}
	public class Other
	{
		public Other(b4p b4p)
		{
		}
		public string SubString(string s,int start,int count)
		{
			return s.Substring(start,count);
		}
		public string GetStringFromObject(object o)
		{
			// Bools give lowercase "true"/"false", where Convert.ToString would give
			// "True"/"False".
			if(o is bool)
				return (bool)o?"true":"false";
			return Convert.ToString(o,b4p.cul);
		}
	}
	public class CCompareNumbers:IComparer
	{
		public int Compare(object x,object y)
		{
			// Both sides are parsed as doubles with b4p.cul, so "10" sorts after "9"; text that is
			// not a number throws FormatException.
			return double.Parse(x.ToString(),b4p.cul).CompareTo(double.Parse(y.ToString(),b4p.cul));
		}
	}
	public interface IStream
	{
		void Close();
	}
	public class CStreamReader:StreamReader,IStream
	{
		public CStreamReader(string path,Encoding encoding):base(path,encoding)
		{
		}
	}
	public class CStreamWriter:StreamWriter,IStream
	{
		public CStreamWriter(string path,bool append,Encoding encoding):base(path,append,encoding)
		{
		}
	}
	public class CStreamRandom:FileStream,IStream
	{
		public CStreamRandom(string path,FileMode mode,FileAccess access):base(path,mode,access)
		{
		}
	}
}
