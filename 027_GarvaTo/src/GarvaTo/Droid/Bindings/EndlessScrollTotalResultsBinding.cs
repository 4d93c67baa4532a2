using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Text" of an endless scroll listener: the total number of results, which tells the
    /// listener when no page is left to load.
    /// </summary>
    public class EndlessScrollTotalResultsBinding : MvxTargetBinding
    {
        private readonly IEndlessScroll _listener;

        public EndlessScrollTotalResultsBinding(EndlessRecyclerOnScrollListener listener)
            : base(listener)
        {
            _listener = listener;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }

        public override Type TargetType
        {
            get { return typeof(int); }
        }

        public override void SetValue(object value)
        {
            _listener.TotalResults = value is int ? (int)value : 0;
        }
    }
}
