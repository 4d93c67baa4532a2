/*
 * Looks up city and state pairs for a postal code in zipped lookup files bundled as application
 * resources. A file inside the country archive, chosen by the code's first two characters, maps
 * the code to a city key, and a second file maps that key to a comma-separated list of city;state
 * pairs. Only BR and US have archives; other countries get an empty list, and errors along the way
 * are caught so the method returns its list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Resources;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class CardUtilities
	{
		public static IList<AddressCityState> MatchZipCode(CountryCode countryCode, string text)
		{
			var results = new List<AddressCityState>();

			StreamResourceInfo resourceZipFile;
			string cityFilePath;
			string osSeparator;

			// Each country fixes its archive, the name of its city file and the one-character
			// separator between key and pairs in that file.
			switch (countryCode)
			{
				case CountryCode.BR:
					resourceZipFile = Application.GetResourceStream(new Uri("Resources/BR.zip", UriKind.Relative));
					cityFilePath = "Cidade.txt";
					osSeparator = ";";
					break;
				case CountryCode.US:
					resourceZipFile = Application.GetResourceStream(new Uri("Resources/US.zip", UriKind.Relative));
					cityFilePath = "cities.txt";
					osSeparator = "=";
					break;
				default:
					return results;
			}

			try
			{
				string cityCodes = null;

				// The code's first two characters name the file to search, e.g. text "12345" opens
				// "12.txt"; text shorter than two characters, or null, throws here and lands in
				// the catch.
				using (var codesReader = new StreamReader(Application.GetResourceStream(resourceZipFile, new Uri(text.Substring(0, 2) + ".txt", UriKind.Relative)).Stream))
				{
					var matchingFound = false;
					while (!matchingFound && !codesReader.EndOfStream)
					{
						var line = codesReader.ReadLine();
						if (!string.IsNullOrEmpty(line) && line.StartsWith(text + "="))
						{
							// Substring(6) skips a five-character code and its '=', so the line
							// "12345=7" gives the key "7"; codes of other lengths would cut the
							// line at the wrong place.
							cityCodes = line.Substring(6);
							matchingFound = true;
						}
					}
					if (!matchingFound)
						return results;
				}

				using (var citiesReader = new StreamReader(Application.GetResourceStream(resourceZipFile, new Uri(cityFilePath, UriKind.Relative)).Stream))
				{
					while (!citiesReader.EndOfStream)
					{
						var line = citiesReader.ReadLine();

						// Only the first line starting with the key and separator is used; the
						// list is returned as soon as that line is parsed.
						if (!string.IsNullOrEmpty(line) && line.StartsWith(cityCodes + osSeparator))
						{
							// Skipping Length + 1 relies on the separator being one character,
							// which holds for both countries.
							var cityStatePairs = line.Substring(cityCodes.Length + 1).Split(new[] { ',' }).ToList();
							// Each comma-separated item is split on ';' into City and State; an
							// item without ';' throws and ends in the catch.
							results.AddRange(cityStatePairs.Select(match => match.Split(new[] { ';' })).Select(matchedPair => new AddressCityState { City = matchedPair[0], State = matchedPair[1] }));
							return results;
						}
					}

					return results;
				}
			}
			catch (Exception)
			{
				return results;
			}
		}
	}
}
