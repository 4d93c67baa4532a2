/*
 * Loads every string resource named by a type's public static int fields at construction and
 * serves them by field name.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
	using GarvaTo.Features.ClientSpecific;
    using System.Reflection;
    using System;
	using Android.App;
	using System.Linq;
	using System.Collections.Generic;
	using System.Globalization;

    public sealed class AndroidStringLoader : IStringLoader
    {
		private readonly Dictionary<string, string> _strings;

		/// <param name="stringResources">
		/// Type containing public constants referencing string resources.
		/// </param>
		public AndroidStringLoader(Type stringResources)
		{
			FieldInfo[] resources = stringResources.GetFields(BindingFlags.Static | BindingFlags.Public);
			// Each field must hold an int resource id, or the cast below throws.
			_strings = resources.ToDictionary(
				t => t.Name, 
				t => Application.Context.GetString((int)t.GetValue(null)));
		}

		public string GetString(string key)
		{
			if (!_strings.ContainsKey(key))
			{
				// A missing key gives a visible marker, e.g. "Play" becomes "~~~ Play ~~~".
				return string.Format(CultureInfo.InvariantCulture, "~~~ {0} ~~~", key);
			}

			return _strings[key];
		}
	}
}
