// Stand-in for Cirrious.MvvmCross.Binding.Droid.ResourceHelpers.IMvxAndroidBindingResource (MvvmCross): the app's
// styleable ids for the MvxImageView attributes.
namespace Cirrious.MvvmCross.Binding.Droid.ResourceHelpers
{
    public interface IMvxAndroidBindingResource
    {
        int[] ImageViewStylableGroupId { get; }

        int SourceBindId { get; }
    }
}
