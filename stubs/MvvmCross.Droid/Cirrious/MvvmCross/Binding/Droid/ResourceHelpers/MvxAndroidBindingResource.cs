// Stand-in for Cirrious.MvvmCross.Binding.Droid.ResourceHelpers.MvxAndroidBindingResource (MvvmCross): reads the
// MvxImageView styleable (and its MvxSource index) from the app's Resource class; when the class lacks it, the
// styleable is the single MvxSource attribute.
using StandIn.Android;

namespace Cirrious.MvvmCross.Binding.Droid.ResourceHelpers
{
    public class MvxAndroidBindingResource : IMvxAndroidBindingResource
    {
        public MvxAndroidBindingResource()
        {
            var table = AndroidHost.Resources;
            var group = table != null ? table.GetStyleable("MvxImageView") : null;
            var index = table != null ? table.GetId("styleable", "MvxImageView_MvxSource") : null;
            if (group == null || !index.HasValue)
            {
                var source = table != null ? table.ResolveReference("@attr/MvxSource") : null;
                group = new[] { source ?? 0 };
                index = 0;
            }

            ImageViewStylableGroupId = group;
            SourceBindId = index.Value;
        }

        public int[] ImageViewStylableGroupId { get; private set; }

        public int SourceBindId { get; private set; }
    }
}
