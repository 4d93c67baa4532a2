/*
 * Adds an ISO 8601-style duration string, such as "P1Y2M" or "PT30M", to a DateTime.
 */
using System;
using System.Text.RegularExpressions;

using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Private.Types.Account
{
    public static class DateTimeExtensions
    {
        private static readonly Regex Expr = new Regex(
            @"(-?)P((\d{1,4})Y)?((\d{1,4})M)?((\d{1,4})D)?(T((\d{1,4})H)?((\d{1,4})M)?((\d{1,4}(\.\d{1,3})?)S)?)?"
            , RegexOptions.CultureInvariant);

        public static DateTime Add(this DateTime originalTime, string value)
        {
            // A leading minus negates every part, so "-P3D" moves the time back three days.
            var positiveDuration = value[0] != '-';

            var matches = Expr.Matches(value);
            var match = matches[0];
            Func<int, int> readPart = x =>
            {
                // Components missing from the string count as zero. Groups 3, 5, 7, 10, 12 and 14
                // capture years, months, days, hours, minutes and seconds.
                if (match.Groups.Count < x || string.IsNullOrEmpty(match.Groups[x].ToString()))
                {
                    return 0;
                }
                var part = int.Parse(match.Groups[x].ToString());
                if (!positiveDuration)
                {
                    part = part * -1;
                }
                return part;
            };
            // Parts are applied from largest to smallest. Applying months before days matters at
            // month ends, because AddMonths clamps the result to the last valid day of the month.
            return originalTime.AddYears(readPart.Invoke(3)).AddMonths(readPart.Invoke(5)).AddDays(readPart.Invoke(7))
                .AddHours(readPart.Invoke(10)).AddMinutes(readPart.Invoke(12)).AddSeconds(readPart.Invoke(14));
        }
    }
}
