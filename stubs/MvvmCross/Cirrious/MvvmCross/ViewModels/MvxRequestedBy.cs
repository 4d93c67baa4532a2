// Stand-in for Cirrious.MvvmCross.ViewModels.MvxRequestedBy (MvvmCross): what asked for a navigation.
namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxRequestedBy
    {
        public static readonly MvxRequestedBy Unknown = new MvxRequestedBy("Unknown");
        public static readonly MvxRequestedBy UserAction = new MvxRequestedBy("UserAction");
        public static readonly MvxRequestedBy Bookmark = new MvxRequestedBy("Bookmark");

        public MvxRequestedBy(string additionalInfo)
        {
            AdditionalInfo = additionalInfo;
        }

        public string AdditionalInfo { get; set; }
    }
}
