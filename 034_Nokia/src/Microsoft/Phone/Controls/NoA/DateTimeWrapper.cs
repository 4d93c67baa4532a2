using System;
using System.Globalization;

namespace Microsoft.Phone.Controls.NoA
{
    /// <summary>
    /// One entry of a date picker column: the date it stands for and its texts for the year, month
    /// and day columns.
    /// </summary>
    public class DateTimeWrapper
    {
        public DateTimeWrapper(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public DateTime DateTime { get; private set; }

        public string YearNumber { get { return DateTime.ToString("yyyy", CultureInfo.CurrentCulture); } }

        public string MonthNumber { get { return DateTime.ToString("MM", CultureInfo.CurrentCulture); } }

        public string MonthName { get { return DateTime.ToString("MMMM", CultureInfo.CurrentCulture); } }

        public string DayNumber { get { return DateTime.ToString("dd", CultureInfo.CurrentCulture); } }

        public string DayName { get { return DateTime.ToString("dddd", CultureInfo.CurrentCulture); } }
    }
}
