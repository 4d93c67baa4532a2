using Android.App;
using Android.Graphics;
using Java.Lang;
using Java.Lang.Reflect;
using GarvaTo.ViewModels;
using System;
using System.Globalization;

namespace GarvaTo.Droid
{
    class AndroidApp : App
    {
        protected override IDependenciesRegister CreateDepenedenciesRegister()
        {
            return new AndroidDependenciesRegister();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Checks the UI language, not the formatting culture; the comparison ignores case, so
            // "th" also matches.
            if (string.Equals(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "TH", StringComparison.OrdinalIgnoreCase))
            {
                // By default, the current culture parser on Android for Thai is electing to
                // use the Thai Buddhist calendar. This causes dates to be parsed incorrectly. This workaround
                // is to ensure the Gregarian calendar is always used.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            }

            // The font file must be present in the app's assets.
            Typeface typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "SourceSansPro-Regular.otf");

            // Overwrites the static DEFAULT and MONOSPACE typefaces by reflection so views falling
            // back to them use the bundled font; SERIF and SANS_SERIF are left unchanged.
            Class typefaceClass = Class.ForName("android.graphics.Typeface");
            Field typefaceField = typefaceClass.GetField("DEFAULT");
            typefaceField.Accessible = true;
            typefaceField.Set(null, typeface);
            typefaceField = typefaceClass.GetField("MONOSPACE");
            typefaceField.Accessible = true;
            typefaceField.Set(null, typeface);
        }
    }
}
