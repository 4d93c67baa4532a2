/*
 * Holds one bindable text value for a fragment. Init copies the navigation argument into Content,
 * which raises a change notification.
 */
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.ViewModels.FTU
{
    public class PlayMeFragmentViewModel : BaseViewModel
    {
        private string _content;
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, "Content"); }
        }

        public void Init(string content)
        {
            Content = content;
        }
    }
}
