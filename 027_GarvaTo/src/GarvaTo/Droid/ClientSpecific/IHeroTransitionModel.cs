/*
 * Stores views paired with names and returns them as Android support Pair objects, with an
 * availability flag.
 */
using Android.Support.V4.Util;
using Android.Views;
using Java.Lang;

namespace GarvaTo.Droid.ClientSpecific
{
    public interface IHeroTransitionModel
    {
        bool HeroTransitionInfoIsAvailable { get; }

        void SetHeroTransitionInfo(params System.Tuple<View, string>[] elements);

        Pair[] GetHeroTransitionInfo();
    }
}
