// The app's holder for MvxCustomRecyclerAdapter (missing from the repo; written from its users): besides the item tap
// it carries the item commands of the row's extra ("kebab") menu — the kebab button opens and closes the row's expanded
// menu, or runs the context command when one is set — and reports each toggle to its adapter.
using System;
using System.Windows.Input;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using GarvaTo.Droid;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public class MvxCustomRecyclerViewHolder : MvxRecyclerViewHolder
    {
        private readonly View _kebabButton;
        private readonly View _expandedMenu;

        public MvxCustomRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            _kebabButton = itemView.FindViewById(Resource.Id.kebab_button);
            _expandedMenu = itemView.FindViewById(Resource.Id.expanded_menu);
            if (_kebabButton != null)
            {
                _kebabButton.Click += (s, e) =>
                {
                    if (ContextCommand != null) ExecuteCommandOnItem(ContextCommand);
                    else ToggleMenuVisibility();
                };
            }
            AttachItemCommands(itemView);
        }

        public ICommand ContextCommand { get; set; }

        public ICommand FirstCommand { get; set; }

        public ICommand SecondCommand { get; set; }

        public ICommand ThirdCommand { get; set; }

        public ICommand FourthCommand { get; set; }

        public ICommand ErrorCommand { get; set; }

        public Func<bool> ShowKebabAction { get; set; }

        public event EventHandler KebabMenuToggled;

        public bool IsKebabMenuOpen
        {
            get { return _expandedMenu != null && _expandedMenu.Visibility == ViewStates.Visible; }
        }

        /// <summary>Opens the row's expanded menu when closed and closes it when open.</summary>
        public void ToggleMenuVisibility()
        {
            if (_expandedMenu == null) return;
            _expandedMenu.Visibility = IsKebabMenuOpen ? ViewStates.Gone : ViewStates.Visible;
            KebabMenuToggled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The kebab button shows only when there is something behind it.</summary>
        public void AdjustContextButtonVisibility()
        {
            if (_kebabButton == null) return;
            bool show = ContextCommand != null || FirstCommand != null || SecondCommand != null || ThirdCommand != null || FourthCommand != null;
            if (ShowKebabAction != null) show = show && ShowKebabAction();
            _kebabButton.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>A row is rebound to another item: its menu starts closed.</summary>
        public virtual void Reset()
        {
            if (_expandedMenu != null) _expandedMenu.Visibility = ViewStates.Gone;
        }

        /// <summary>Ties the expanded menu's buttons to the item commands (first to fourth) and the error button.</summary>
        internal virtual void AttachItemCommands(View itemView)
        {
            Attach(itemView, Resource.Id.expanded_menu_first, () => FirstCommand);
            Attach(itemView, Resource.Id.expanded_menu_second, () => SecondCommand);
            Attach(itemView, Resource.Id.expanded_menu_third, () => ThirdCommand);
            Attach(itemView, Resource.Id.expanded_menu_fourth, () => FourthCommand);
            Attach(itemView, Resource.Id.row_error_button, () => ErrorCommand);
        }

        private void Attach(View itemView, int id, Func<ICommand> command)
        {
            var button = itemView.FindViewById(id);
            if (button == null) return;
            button.Click += (s, e) =>
            {
                ExecuteCommandOnItem(command());
                if (IsKebabMenuOpen) ToggleMenuVisibility();
            };
        }
    }
}
