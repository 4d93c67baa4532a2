/*
 * Supply the neighbouring values for looping selectors that each pick one field of a date or time.
 * Each subclass steps a single DateTime field by a delta in GetRelativeTo, returning null where no
 * neighbour exists. GetNext and GetPrevious call it with +1 or -1 and wrap the result in a
 * DateTimeWrapper. The base class also holds the current selection and raises SelectionChanged
 * when its date changes. Most subclasses wrap around inside their range without carrying into the
 * next field.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls.NoA.Primitives;

namespace Microsoft.Phone.Controls.NoA
{
    /// <summary>
    /// Subclasses only implement GetRelativeTo; a null result there means the step has no
    /// neighbour.
    /// </summary>
    internal abstract class DataSource : ILoopingSelectorDataSource
    {
        private DateTimeWrapper _selectedItem;

        protected abstract DateTime? GetRelativeTo(DateTime relativeDate, int delta);

        /// <summary>
        /// Looks two steps ahead, so a neighbour that can step in neither direction is withheld and the
        /// bounding value is never shown. With YearDataSource, 3000 is reached from 2999 but 3001
        /// never is.
        /// </summary>
        public object GetNext(object relativeTo)
        {
            var newDate = GetRelativeTo(((DateTimeWrapper)relativeTo).DateTime, +1);
            if (newDate.HasValue)
            {
                var oneMore = GetRelativeTo(newDate.Value, +1);
                if (!oneMore.HasValue && !GetRelativeTo(newDate.Value, -1).HasValue)
                {
                    return null;
                }
            }

            return (newDate.HasValue) ? new DateTimeWrapper(newDate.Value) : null;
        }

        /// <summary>
        /// Mirror of GetNext. With YearDataSource, 1901 gives 1900 because 1899 is still reachable
        /// from 1900. From 1900 it gets 1899, which steps nowhere in either direction, so it
        /// returns null and 1900 stays the lowest year shown.
        /// </summary>
        public object GetPrevious(object relativeTo)
        {
            var newDate = GetRelativeTo(((DateTimeWrapper)relativeTo).DateTime, -1);
            if (newDate.HasValue)
            {
                var oneLess = GetRelativeTo(newDate.Value, -1);
                if (!oneLess.HasValue && !GetRelativeTo(newDate.Value, +1).HasValue)
                {
                    return null;
                }
            }

            return (newDate.HasValue) ? new DateTimeWrapper(newDate.Value) : null;
        }

        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // value is typed object, so this is a reference comparison; a different wrapper
                // with the same date passes here and is stopped by the DateTime check below.
                if (value != _selectedItem)
                {
                    DateTimeWrapper newSelection = (DateTimeWrapper)value;

                    // DateTime check avoids false SelectionChanged events when
                    // a wrapper holding the same date is set again.
                    if ((null == newSelection) || (null == _selectedItem) ||
                        (newSelection.DateTime != _selectedItem.DateTime))
                    {
                        // Captured before overwriting so the event can report the old item; it is
                        // null on the first selection.
                        var prev = _selectedItem;
                        _selectedItem = newSelection;

                        // Copied to a local so that a handler removed between the null check and
                        // the call cannot cause a NullReferenceException.
                        var handler = SelectionChanged;
                        if (null != handler)
                        {
                            handler(this, new SelectionChangedEventArgs(
                                new object[] { prev }, new object[] { _selectedItem }));
                        }
                    }
                }
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }

    internal class YearDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            // A date already in 1899 or 3001 has no neighbours, which lets the look-ahead in
            // DataSource keep the visible range at 1900 to 3000.
            if ((1899 == relativeDate.Year) || (3001 == relativeDate.Year))
            {
                return null;
            }

            var newTargetYear = relativeDate.Year + delta;
            // Clamps the day for leap years: 29 February 2024 plus one year becomes 28 February
            // 2025.
            var newSelectDay = Math.Min(relativeDate.Day, DateTime.DaysInMonth(
                newTargetYear, relativeDate.Month));

            return new DateTime(newTargetYear, relativeDate.Month, newSelectDay,
                relativeDate.Hour, relativeDate.Minute, relativeDate.Second);
        }
    }

    internal class MonthDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            int limit = 12;
            // Zero-based wrap within 12: December +1 gives (12 + 11 + 1) % 12 + 1 = 1, and January
            // -1 gives 12. The year never changes, and the day is clamped, so 31 January +1
            // becomes 28 or 29 February.
            int month = (((limit + relativeDate.Month - 1) + delta) % limit) + 1;
            var newSelectDay = Math.Min(relativeDate.Day,
                DateTime.DaysInMonth(relativeDate.Year, month));
            return new DateTime(relativeDate.Year, month, newSelectDay,
                relativeDate.Hour, relativeDate.Minute, relativeDate.Second);
        }
    }

    internal class DayDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            var daysInMonth = DateTime.DaysInMonth(relativeDate.Year, relativeDate.Month);
            // Wraps within the current month: in a 31-day month, day 31 +1 gives (31 + 30 + 1) %
            // 31 + 1 = 1, and day 1 -1 gives 31.
            var newSelectDay = (((daysInMonth + relativeDate.Day - 1) + delta) % daysInMonth) + 1;
            return new DateTime(relativeDate.Year, relativeDate.Month, newSelectDay,
                relativeDate.Hour, relativeDate.Minute, relativeDate.Second);
        }
    }

    internal class TwelveHourDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            int limit = 12;
            // Wraps within the half of the day the hour is in: hour 11 +1 gives 0, and hour 23 +1
            // gives 36 % 12 = 0, then 12 after the next line. Seconds are reset to 0.
            int newViewTime = (limit + relativeDate.Hour + delta) % limit;
            newViewTime += (limit <= relativeDate.Hour) ? limit : 0; // preserve AM/PM
            return new DateTime(relativeDate.Year, relativeDate.Month, relativeDate.Day,
                newViewTime, relativeDate.Minute, 0);
        }
    }

    internal class MinuteDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            int limit = 60;
            // Minute 59 +1 wraps to 0 without changing the hour.
            int newMinute = (limit + relativeDate.Minute + delta) % limit;
            return new DateTime(relativeDate.Year, relativeDate.Month, relativeDate.Day,
                relativeDate.Hour, newMinute, 0);
        }
    }

    internal class AmPmDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            int limit = 24;
            // Moves by 12 hours, so only two values exist: 9 gives 21, and 21 gives 33, which is
            // out of range and returns null.
            int newHour = relativeDate.Hour + (delta * (limit / 2));
            if ((newHour < 0) || (limit <= newHour))
            {
                return null;
            }
            return new DateTime(relativeDate.Year, relativeDate.Month, relativeDate.Day,
                newHour, relativeDate.Minute, 0);
        }
    }

    internal class TwentyFourHourDataSource : DataSource
    {
        protected override DateTime? GetRelativeTo(DateTime relativeDate, int delta)
        {
            int limit = 24;
            // Hour 23 +1 wraps to 0 on the same date.
            int newViewTime = (limit + relativeDate.Hour + delta) % limit;
            return new DateTime(relativeDate.Year, relativeDate.Month, relativeDate.Day,
                newViewTime, relativeDate.Minute, 0);
        }
    }
}
