/*
 * Wraps one package for display: DurationIsoToString reuses OfferingWrapper's static conversion of
 * the package's ISO duration, and PackageString puts the price and that text into the
 * cost-and-duration template, formatting with the current UI culture.
 */
using System.Globalization;

using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Purchase
{
    public class PackageWrapper : NotifyPropertyChangedBase
    {
        private Package _package;

        public PackageWrapper(Package package)
        {
            _package = package;
        }

        public Package Details
        {
            get { return _package; }
        }

        public string DurationIsoToString
        {
            get
            {
                return OfferingWrapper.DurationIsoToString(_package.DurationIso);
            }
        }

        public string PackageString
        {
            get { return string.Format(CultureInfo.CurrentUICulture, Strings.Translation.C_SubDialogSubCostDuration, _package.PriceFormattedValue, DurationIsoToString); }
        }
    }
}
