// Part of the MvvmCross RecyclerView support that the app carries as source (the rest of this folder); missing from
// the repo, written from its users: an item's holder with its own binding context; a tap runs Click with the item.
using System.Windows.Input;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public class MvxRecyclerViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView)
        {
            BindingContext = context;
            itemView.Click += (s, e) => ExecuteCommandOnItem(Click);
            itemView.LongClick += (s, e) =>
            {
                e.Handled = LongClick != null;
                ExecuteCommandOnItem(LongClick);
            };
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public ICommand Click { get; set; }

        public ICommand LongClick { get; set; }

        protected void ExecuteCommandOnItem(ICommand command)
        {
            var item = DataContext;
            if (command == null || item == null || !command.CanExecute(item)) return;
            command.Execute(item);
        }

        public virtual void OnAttachedToWindow()
        {
        }

        public virtual void OnDetachedFromWindow()
        {
        }
    }
}
