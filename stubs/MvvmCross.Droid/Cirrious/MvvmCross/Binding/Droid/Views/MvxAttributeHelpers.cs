// Stand-in for Cirrious.MvvmCross.Binding.Droid.Views.MvxAttributeHelpers (MvvmCross): template ids from layout attributes.
using Android.Content;
using Android.Util;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public static class MvxAttributeHelpers
    {
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
        {
            return ReadTemplateId(attrs, "MvxItemTemplate");
        }

        public static int ReadDropDownListItemTemplateId(Context context, IAttributeSet attrs)
        {
            return ReadTemplateId(attrs, "MvxDropDownItemTemplate");
        }

        public static int ReadTemplateId(IAttributeSet attrs, string name)
        {
            return attrs?.GetAttributeResourceValue(null, name, 0) ?? 0;
        }

        public static string ReadBindingText(IAttributeSet attrs)
        {
            return attrs?.GetAttributeValue(null, "MvxBind");
        }
    }
}
