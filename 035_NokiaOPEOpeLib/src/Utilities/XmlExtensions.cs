/*
 * Converts between strings and enum, boolean, number and date values using XML formatting rules.
 * Parsing helpers return null instead of throwing, and each failure also pauses in an attached
 * debugger through BreakIntoDebugger; the ToXmlString overloads map a null value to a null string.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace Nokia.OPE.OpeLib.Utilities
{
	internal static class XmlExtensions
	{
		/// <summary>
		/// Compares against the EnumMember value or, lacking one, the member name,
		/// case-sensitively: for AddressType, "Billing" gives Billing while "billing" or null gives
		/// null.
		/// </summary>
		public static T? EnumValueOf<T>(this string value) where T : struct
		{
			var match = Enum.GetNames(typeof(T))
				.Select(name => Enum.Parse(typeof(T), name))
				.Cast<Enum>()
				.FirstOrDefault(enm => enm.StringValueOf().Equals(value));

			if (match == null)
				BreakIntoDebugger();

			// The boxed enum unboxes to T?, or the result is null when nothing matched.
			return (T?)(object)match;
		}

		public static string StringValueOf(this Enum value)
		{
			// Looking up the field by its name gives access to its EnumMember attribute;
			// BillingModel.Unknown has none, so its name is returned.
			var fi = value.GetType().GetField(value.ToString());
			var attributes = (EnumMemberAttribute[])fi.GetCustomAttributes(typeof(EnumMemberAttribute), false);

			if (attributes.Length > 0)
				return attributes[0].Value ?? value.ToString();

			return value.ToString();
		}

		public static bool? ToBoolean(this string value)
		{
			try
			{
				// XmlConvert accepts "true", "false", "1" and "0"; anything else, including null,
				// throws and becomes null.
				return XmlConvert.ToBoolean(value);
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static DateTime? ToDateTime(this string value)
		{
			try
			{
				// Utc mode converts the parsed time to UTC.
				return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static decimal? ToDecimal(this string value)
		{
			try
			{
				return XmlConvert.ToDecimal(value);
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static int? ToInt32(this string value)
		{
			try
			{
				return XmlConvert.ToInt32(value);
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static short? ToShort(this string value)
		{
			try
			{
				return XmlConvert.ToInt16(value);
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static string ToXmlString(this int? value)
		{
			try
			{
				return value != null ? XmlConvert.ToString(value.Value) : null;
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static string ToXmlString(this bool? value)
		{
			try
			{
				return value != null ? XmlConvert.ToString(value.Value) : null;
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static string ToXmlString(this decimal? value)
		{
			try
			{
				return value != null ? XmlConvert.ToString(value.Value) : null;
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static string ToXmlString(this short? value)
		{
			try
			{
				return value != null ? XmlConvert.ToString(value.Value) : null;
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		public static string ToXmlString(this DateTime? value)
		{
			try
			{
				// The cast to DateTimeOffset applies the local offset to Local or Unspecified
				// values and zero to Utc ones, and the text is written with that offset.
				return value != null ? XmlConvert.ToString((DateTimeOffset)value.Value) : null;
			}
			catch (Exception)
			{
				BreakIntoDebugger();
				return null;
			}
		}

		/// <summary>
		/// Outside a debugger this does nothing, so a failed conversion shows only as the null
		/// result.
		/// </summary>
		private static void BreakIntoDebugger()
		{
			if (Debugger.IsAttached)
				Debugger.Break();
		}
	}
}
