// Stand-in for the Basic4ppc Door library (Door.dll): an object whose properties are set and read by name, through reflection.
using System;
using System.Globalization;
using System.Reflection;

namespace Door
{
	public class Object
	{
		object target;
		public Object(bool isStatic)
		{
		}
		public void FromControl(object control)
		{
			target=control;
		}
		public void SetProperty(string name,string value)
		{
			PropertyInfo p=target.GetType().GetProperty(name);
			Type t=p.PropertyType;
			p.SetValue(target,t.IsEnum?Enum.Parse(t,value):Convert.ChangeType(value,t,CultureInfo.InvariantCulture),null);
		}
		public object GetProperty(string name)
		{
			return target.GetType().GetProperty(name).GetValue(target,null);
		}
	}
}
