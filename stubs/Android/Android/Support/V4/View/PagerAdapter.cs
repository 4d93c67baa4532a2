// Stand-in for the support library's PagerAdapter.
using System.Collections.Generic;
using Android.Database;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object)
        {
            return PositionUnchanged;
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        public string GetPageTitle(int position)
        {
            return GetPageTitleFormatted(position)?.ToString();
        }

        public virtual float GetPageWidth(int position)
        {
            return 1f;
        }

        public virtual IParcelable SaveState()
        {
            return null;
        }

        public virtual void RestoreState(IParcelable state, Java.Lang.ClassLoader loader)
        {
        }

        public void RegisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Add(observer);
        }

        public void UnregisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Remove(observer);
        }

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray()) observer.OnChanged();
        }
    }
}
