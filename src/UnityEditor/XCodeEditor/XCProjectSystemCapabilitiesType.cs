/*
 * Lists three Xcode capability types, Apple Pay, push and iCloud, valued 0 to 2.
 */
namespace UnityEditor.XCodeEditor
{
	public enum XCProjectSystemCapabilitiesType
	{
		XCProjectSystemCapabilitiesTypeApplePay,
		XCProjectSystemCapabilitiesTypeApplePush,
		XCProjectSystemCapabilitiesTypeAppleiCloud
	}
}
