// Stand-in for Cirrious.MvvmCross.Binding.Droid.Views.MvxAdapter (MvvmCross): items of ItemsSource shown through the
// item template, each bound to its item; collection changes refresh the list.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private readonly Context _context;
        private readonly IMvxAndroidBindingContext _bindingContext;
        private IEnumerable _itemsSource;

        public MvxAdapter(Context context)
            : this(context, null)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            _context = context;
            _bindingContext = bindingContext;
        }

        protected Context Context
        {
            get { return _context; }
        }

        protected IMvxAndroidBindingContext BindingContext
        {
            get { return _bindingContext; }
        }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                if (ReferenceEquals(_itemsSource, value)) return;
                if (_itemsSource is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            StandIn.Android.AndroidHost.RunOnUiThread(NotifyDataSetChanged);
        }

        public override int Count
        {
            get { return _itemsSource == null ? 0 : _itemsSource.Cast<object>().Count(); }
        }

        public object GetRawItem(int position)
        {
            return _itemsSource?.Cast<object>().ElementAtOrDefault(position);
        }

        public int GetPosition(object value)
        {
            int index = 0;
            if (_itemsSource == null) return -1;
            foreach (var item in _itemsSource)
            {
                if (Equals(item, value)) return index;
                index++;
            }
            return -1;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return new StandIn.Android.JavaHolder(GetRawItem(position));
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(position), ItemTemplateId);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(position), DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId);
        }

        protected virtual View GetBindableView(View convertView, object dataContext, int templateId)
        {
            if (templateId == 0)
            {
                var text = convertView as TextView ?? new TextView(_context);
                text.Text = dataContext?.ToString();
                return text;
            }
            if (convertView is MvxListItemView existing && existing.TemplateId == templateId)
            {
                existing.DataContext = dataContext;
                return existing;
            }
            return CreateBindableView(dataContext, templateId);
        }

        protected virtual MvxListItemView CreateBindableView(object dataContext, int templateId)
        {
            return new MvxListItemView(_context, _bindingContext?.LayoutInflater, dataContext, templateId);
        }
    }
}
