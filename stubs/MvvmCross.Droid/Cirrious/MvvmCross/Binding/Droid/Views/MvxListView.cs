// Stand-in for Cirrious.MvvmCross.Binding.Droid.Views.MvxListView (MvvmCross): a ListView over an MvxAdapter, with
// ItemsSource, ItemClick and ItemLongClick commands (the item is the command parameter).
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Cirrious.MvvmCross.Binding.Attributes;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public class MvxListView : Android.Widget.ListView
    {
        public MvxListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context, MvxAndroidBindingContextHelpers2.Current(context)))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            var itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            if (adapter != null) adapter.ItemTemplateId = itemTemplateId;
            Adapter = adapter;
            base.ItemClick += (s, e) => ExecuteCommandOnItem(ItemClickCommand, e.Position);
            base.ItemLongClick += (s, e) => ExecuteCommandOnItem(ItemLongClickCommand, e.Position);
        }

        public new IMvxAdapter Adapter
        {
            get { return base.Adapter as IMvxAdapter; }
            set
            {
                var existing = Adapter;
                if (existing == value) return;
                if (existing != null && value != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateId = existing.ItemTemplateId;
                }
                base.Adapter = value;
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return Adapter?.ItemsSource; }
            set { Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        public ICommand ItemClickCommand { get; set; }

        public ICommand ItemLongClickCommand { get; set; }

        /// <summary>Bound as "ItemClick" in MvvmCross layouts and binding sets.</summary>
        public new ICommand ItemClick
        {
            get { return ItemClickCommand; }
            set { ItemClickCommand = value; }
        }

        public new ICommand ItemLongClick
        {
            get { return ItemLongClickCommand; }
            set { ItemLongClickCommand = value; }
        }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            if (command == null) return;
            var item = Adapter.GetRawItem(position);
            if (item == null) return;
            if (!command.CanExecute(item)) return;
            command.Execute(item);
        }
    }
}
