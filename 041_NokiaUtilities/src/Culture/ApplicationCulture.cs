namespace Nokia.Utilities.Culture
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The application's content culture: a two-letter language code (e.g. "en") and a two-letter territory
    /// code (e.g. "GB"). It starts from the phone's UI culture and is changed when the signed-in account or the
    /// cached store settings name another territory; every change raises CultureChanged once.
    /// </summary>
    public sealed class ApplicationCulture : IChangeApplicationCulture
    {
        private const string FallbackLanguage = "en";
        private const string FallbackTerritory = "US";

        private readonly object syncRoot = new object();
        private string language;
        private string territory;

        public ApplicationCulture()
            : this(CultureInfo.CurrentUICulture)
        {
        }

        public ApplicationCulture(CultureInfo culture)
        {
            // The invariant culture (no language, no region) stands for "not set": fall back to English/US.
            if (culture == null || string.IsNullOrEmpty(culture.Name))
            {
                this.language = FallbackLanguage;
                this.territory = FallbackTerritory;
                return;
            }

            this.language = culture.TwoLetterISOLanguageName;
            this.territory = FallbackTerritory;
            if (!culture.IsNeutralCulture)
            {
                try
                {
                    this.territory = new RegionInfo(culture.Name).TwoLetterISORegionName;
                }
                catch (ArgumentException)
                {
                }
            }
        }

        public event EventHandler CultureChanged;

        public string Language
        {
            get { return this.language; }
        }

        public string Territory
        {
            get { return this.territory; }
        }

        public void ChangeCulture(string territory, string language)
        {
            bool changed;
            lock (this.syncRoot)
            {
                changed = this.Set(ref this.territory, territory) | this.Set(ref this.language, language);
            }

            this.RaiseIf(changed);
        }

        public void ChangeLanguage(string language)
        {
            bool changed;
            lock (this.syncRoot)
            {
                changed = this.Set(ref this.language, language);
            }

            this.RaiseIf(changed);
        }

        public void ChangeTerritory(string territory)
        {
            bool changed;
            lock (this.syncRoot)
            {
                changed = this.Set(ref this.territory, territory);
            }

            this.RaiseIf(changed);
        }

        /// <summary>An empty value leaves the field as it is; case alone is no change ("gb" equals "GB").</summary>
        private bool Set(ref string field, string value)
        {
            if (string.IsNullOrEmpty(value) || string.Equals(field, value, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            field = value;
            return true;
        }

        private void RaiseIf(bool changed)
        {
            var handler = this.CultureChanged;
            if (changed && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
