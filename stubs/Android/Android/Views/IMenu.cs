// Stand-in for android.view.Menu as bound by Xamarin.Android.
using Android.Runtime;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);

        IMenuItem Add(int titleRes);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem Add(int groupId, int itemId, int order, int titleRes);

        ISubMenu AddSubMenu(string title);

        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);

        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();

        bool HasVisibleItems { get; }

        void RemoveItem(int id);

        void RemoveGroup(int groupId);

        void Clear();

        void SetGroupVisible(int group, bool visible);

        void SetGroupEnabled(int group, bool enabled);

        void Close();
    }
}
