using System;
using System.Linq;
using Android.Support.V4.Util;
using Android.Views;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// The shared elements of the next screen change: set by the screen being left, taken once by
    /// the one being opened.
    /// </summary>
    public class HeroTransitionModel : IHeroTransitionModel
    {
        private Tuple<View, string>[] _elements;

        public bool HeroTransitionInfoIsAvailable
        {
            get { return _elements != null && _elements.Length > 0; }
        }

        public void SetHeroTransitionInfo(params Tuple<View, string>[] elements)
        {
            _elements = elements;
        }

        public Pair[] GetHeroTransitionInfo()
        {
            var elements = _elements ?? new Tuple<View, string>[0];
            _elements = null;
            return elements.Where(e => e != null && e.Item1 != null).Select(e => new Pair(e.Item1, new Java.Lang.String(e.Item2))).ToArray();
        }
    }
}
