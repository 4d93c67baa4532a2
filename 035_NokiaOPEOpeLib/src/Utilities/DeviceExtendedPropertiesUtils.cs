/*
 * Reads a named device property as text, giving the string "UNKNOWN" in place of a null value.
 */
using Microsoft.Phone.Info;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class DeviceExtendedPropertiesUtils
	{
		public static string GetPropertyAsString(string propertyName)
		{
			var propertyValue = DeviceExtendedProperties.GetValue(propertyName);
			return propertyValue == null ? "UNKNOWN" : propertyValue.ToString();
		}
	}
}
