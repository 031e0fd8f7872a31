/*
 * Selects the plist format, Auto, Binary or Xml, with explicit values 0, 1 and 2.
 */
namespace PlistCS
{
	public enum plistType
	{
		Auto = 0, 
		Binary = 1, 
		Xml = 2
	}
}
