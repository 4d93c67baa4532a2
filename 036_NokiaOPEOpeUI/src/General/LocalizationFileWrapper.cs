/*
 * Holds one OpeLocalizationStrings instance, created with the wrapper, and exposes it through a
 * read-only instance property.
 */
using Nokia.OPE.OpeUI.Localization;

namespace Nokia.OPE.OpeUI.General
{
    public class LocalizationFileWrapper
    {
        private readonly OpeLocalizationStrings opeLocalizationStrings = new OpeLocalizationStrings();

        public OpeLocalizationStrings OpeLocalizationStrings
        {
            get
            {
                return this.opeLocalizationStrings;
            }
        }
    }
}
