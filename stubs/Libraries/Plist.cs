// Stand-in for PlistCS: hands the parsing on to the NuGet package plist-cil; dicts come back as
// Dictionary<string,object>, integers as int.
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		public static object readPlistSource(string source)
		{
			return PropertyListParser.Parse(Encoding.UTF8.GetBytes(source)).ToObject();
		}
	}
}
