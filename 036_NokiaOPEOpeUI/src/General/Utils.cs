/*
 * Static helpers for UI code: digit filtering and masking of month and expiry-date input, moving
 * keyboard focus to the next control in tab order, looking up city names for a zip code in
 * packaged resources, trimming street text to one line break, and XML persistence in isolated
 * storage. Read and Write build their serializers from the same static list of extra types. A type
 * must be added with RegisterSerialisableType before any object containing it is written or read
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeUI.General
{
    public static class Utils
    {
        public const string CheckoutVm = "CheckoutViewModel";
        public const string CscVm = "CSCViewModel";
        public const string LoggerPathAddCardVm = "OpeUI/AddCardViewModel-> ";
        public const string LoggerPathCheckoutVm = "OpeUI/CheckoutViewModel-> ";
        public const string LoggerPathCscVm = "OpeUI/CSCViewModel-> ";
        public const string LoggerPathObcheckoutVm = "OpeUI/OBCheckoutViewModel-> ";
        public const string LoggerPathOpeUi = "OpeUI-> ";
        public const string LoggerPathUtils = "OpeUI->Utils ";
        public const string ObcheckoutVm = "OBCheckoutViewModel";
        public const string OpeUi = "OpeUI";
        public const string UsCitiesFilename = "cities.txt";
        public const string UsCitiesFilenameSep = "=";
        public const string UsZipcodeFilename = "US.zip";
        /// <summary>
        /// Matches runs of digits and also empty strings at each non-digit position, which is why
        /// GetDigitsOnly skips empty matches.
        /// </summary>
        private static readonly Regex NumberFilter = new Regex("[0-9]*");

        /// <summary>
        /// Anchored at both ends, so every character must be a digit; the empty string also
        /// matches.
        /// </summary>
        private static readonly Regex NumberOnly = new Regex("^[0-9]*$");
        /// <summary>
        /// Shared, process-wide list of known types handed to every XmlSerializer built by Read and
        /// Write.
        /// </summary>
        private static readonly IList<Type> SerialisationTypes = new List<Type>();

        public static bool CheckIfDigitsOnly(string text)
        {
            return NumberOnly.IsMatch(text);
        }

        public static string FilterDateValue(string text)
        {
            var result = text;

            // Masks a month as it is typed, keeping only the first digit when the first two cannot
            // start a month 01–12; e.g. "5x" keeps "5", "13" keeps "1", "00" keeps "0", while "12"
            // and "0512" pass unchanged. int.Parse throws if either of the first two characters is
            // not a digit.
            if (text.Length >= 2 && int.Parse(text.Substring(0, 1)) > 1)
            {
                result = text.Substring(0, 1);
            }
            else if (text.Length >= 2 && int.Parse(text.Substring(0, 1)) == 1 && int.Parse(text.Substring(1, 1)) > 2)
            {
                result = text.Substring(0, 1);
            }
            else if (text.Length >= 2 && int.Parse(text.Substring(0, 1)) == 0 && int.Parse(text.Substring(1, 1)) == 0)
            {
                result = text.Substring(0, 1);
            }

            // A lone digit 2–9 can only be the month 02–09, so "7" becomes "07"; "0" and "1" stay
            // as typed.
            if (result.Length == 1 && int.Parse(result) > 1)
            {
                result = "0" + result;
            }

            return result;
        }
        
        public static string FilterExpiryDateValue(string text)
        {
            var result = FilterDateValue(text);

            // With five or more characters, the two after the month are read as the start of the
            // year, and text is cut to MMYY unless they are "20". E.g. "12345" gives "1234", but
            // "12202" keeps growing toward a four-digit year.
            if (result.Length >= 5)
            {
                var year = int.Parse(result.Substring(2, 2));

                if (year != 20)
                {
                    result = result.Substring(0, 4);
                }
            }

            return result;
        }

        public static void FocusNextTabIndexControl(DependencyObject root)
        {
            var focusedElement = FocusManager.GetFocusedElement();
            var focusedControl = focusedElement as Control;

            if (focusedControl != null)
            {
                // Int32.MaxValue is the default TabIndex, so a focused control without an explicit
                // index is left alone.
                if (focusedControl.TabIndex != int.MaxValue)
                {
                    // Candidates are visible, enabled controls under root with an explicit
                    // TabIndex, sorted ascending.
                    var visibleControls =
                        GetVisibleChildsRecursive(root).OfType<Control>().Where(
                            x => x.TabIndex != int.MaxValue && x.Visibility == Visibility.Visible && x.IsEnabled).OrderBy(
                                x => x.TabIndex).ToList();

                    if (visibleControls.Any())
                    {
                        var lastIdx = visibleControls.Last().TabIndex;

                        // When the focused control is last in tab order, focus is not moved; the
                        // control is disabled and re-enabled in place.
                        if (lastIdx == focusedControl.TabIndex)
                        {
                            focusedControl.IsEnabled = false;
                            focusedControl.IsEnabled = true;
                        }
                        else if (lastIdx > focusedControl.TabIndex)
                        {
                            // First cannot throw here because lastIdx is greater than the focused
                            // index; if the focused index is above every candidate, nothing
                            // happens.
                            var control = visibleControls.First(x => x.TabIndex > focusedControl.TabIndex);
                            control.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extension method keeping only digits in order, e.g. "12-34 5" becomes "12345".
        /// </summary>
        public static string GetDigitsOnly(this string text)
        {
            var builder = new StringBuilder();

            foreach (var match in NumberFilter.Matches(text))
            {
                if (!string.IsNullOrEmpty(match.ToString()))
                {
                    builder.Append(match);
                }
            }

            return builder.ToString();
        }

        public static IEnumerable<DependencyObject> GetVisibleChildsRecursive(DependencyObject root)
        {
            // Pre-order depth-first list with root first, included whatever its own visibility.
            var childs = new List<DependencyObject> { root };

            for (var childNo = 0; childNo < VisualTreeHelper.GetChildrenCount(root); childNo++)
            {
                var frameworkElement = VisualTreeHelper.GetChild(root, childNo) as FrameworkElement;
                // A child that is not Visible, or is not a FrameworkElement, is dropped together
                // with its whole subtree.
                if (frameworkElement != null && frameworkElement.Visibility == Visibility.Visible)
                {
                    childs.AddRange(GetVisibleChildsRecursive(frameworkElement));
                }
            }

            return childs;
        }

        public static List<string> MatchZipCode(string text, string zipFilename, string citiesFilename,
                                                string cityFileIndexSeparator)
        {
            try
            {
                // Zip archive under Resources; its entries are opened by relative URI below.
                var stream = Application.GetResourceStream(new Uri("Resources/" + zipFilename, UriKind.Relative));
                string index = null;

                // The entry is chosen by the first two characters of the code, e.g. "90210" opens
                // "90.txt" and looks for a line starting "90210=".
                using (var sr = new StreamReader(Application.GetResourceStream(stream, new Uri(text.Substring(0, 2) + ".txt", UriKind.Relative)).Stream))
                {
                    var exists = false;

                    while (!exists && !sr.EndOfStream)
                    {
                        var line = sr.ReadLine();

                        if (!string.IsNullOrEmpty(line) && line.StartsWith(text + "="))
                        {
                            // Skips six characters, assuming a five-character code plus '='; the
                            // rest is the key into the cities file.
                            index = line.Substring(6);
                            exists = true;
                        }
                    }

                    if (!exists)
                    {
                        return null;
                    }
                }

                // Finds the cities line starting with the key and separator;
                // Substring(index.Length + 1) assumes the separator is one character.
                using (var citiesSr = new StreamReader(Application.GetResourceStream(stream, new Uri(citiesFilename, UriKind.Relative)).Stream))
                {
                    while (!citiesSr.EndOfStream)
                    {
                        var cityLine = citiesSr.ReadLine();
                        if (!string.IsNullOrEmpty(cityLine) && cityLine.StartsWith(index + cityFileIndexSeparator))
                        {
                            var cities = new List<string>();
                            cities.AddRange(cityLine.Substring(index.Length + 1).Split(new[] { ',' }));
                            return cities;
                        }
                    }

                    return null;
                }
            }
            catch (Exception)
            {
                // Any failure, such as text shorter than two characters or a missing resource,
                // yields null, the same as an unknown code.
                return null;
            }
        }

        public static string PrepareStreet(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Keeps only the first carriage return: all are removed and one is reinserted at its
            // first position, e.g. "a\rb\rc" becomes "a\rbc".
            var firstReturnCharPos = text.IndexOf('\r');

            if (firstReturnCharPos == 0)
            {
                // Text that begins with a line break counts as empty.
                return string.Empty;
            }

            if (firstReturnCharPos > 0)
            {
                text = text.Replace("\r", string.Empty);
                text = text.Insert(firstReturnCharPos, "\r");
            }

            return text;
        }

        public static T Read<T>(string filename)
        {
            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (var myFile = store.OpenFile(filename, FileMode.Open, FileAccess.Read))
                    {
                        // Needs the same registered types as Write used, or deserialization fails.
                        var serialiser = new XmlSerializer(typeof(T), SerialisationTypes.ToArray());
                        return (T)serialiser.Deserialize(myFile);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown; callers get default(T), null for reference types,
                // when the file is missing or unreadable.
                Logger.GetInstance().AddEntry("Read failed: " + e, LoggerPathUtils);
                return default(T);
            }
        }

        public static void RegisterSerialisableType(Type type)
        {
            // Duplicates are ignored, so registering a type more than once is harmless.
            if (!SerialisationTypes.Contains(type))
            {
                SerialisationTypes.Add(type);
            }
        }

        public static void Write<T>(T obj, string filename)
        {
            var settings = new XmlWriterSettings { Indent = true, IndentChars = "\t" };

            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                using (var stream = store.OpenFile(filename, FileMode.Create, FileAccess.ReadWrite))
                {
                    var serialiser = new XmlSerializer(typeof(T), SerialisationTypes.ToArray());
                    // Disposing the writer before flushing the stream ensures the whole document
                    // reaches the file.
                    using (var writer = XmlWriter.Create(stream, settings))
                    {
                        serialiser.Serialize(writer, obj);
                    }

                    stream.Flush();
                    stream.Close();
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the caller is not told the write did not happen.
                Logger.GetInstance().AddEntry("Write failed: " + e, LoggerPathUtils);
            }
        }
    }
}
