/*
 * Delegates that convert an input: an internal one returning object, and a public generic one
 * mapping TJson to TValue.
 */
namespace LitJson
{
	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
