/*
 * Adapts a bound list for a RecyclerView so that each row's view holder gets item commands,
 * including six extra ones, and a kebab-menu visibility predicate, and only one row's kebab menu
 * stays open at a time. Command and predicate values are copied into each holder when
 * OnCreateViewHolder builds it, so they should be set on the adapter before rows are created. Each
 * holder's KebabMenuToggled event feeds OnKebabMenuToggled, which closes the previously toggled
 * row's open menu and raises OnAdditionalMenuVisibilityChange. _lastClickedItem and _skipCallback
 * carry that state between toggles.
 */
using System;
using System.Windows.Input;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;
using Android.Views;
using ViewHolder = Android.Support.V7.Widget.RecyclerView.ViewHolder;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public class MvxCustomRecyclerAdapter
        : MvxRecyclerAdapter, IMvxCustomRecyclerAdapter
    {
        /// <summary>
        /// Holder whose kebab menu was toggled most recently; it is the one closed when a different
        /// row's menu is toggled.
        /// </summary>
        private MvxCustomRecyclerViewHolder _lastClickedItem;
        /// <summary>
        /// True only while this adapter is itself closing the previous row's menu, so that nested
        /// toggle does not raise OnAdditionalMenuVisibilityChange.
        /// </summary>
        private bool _skipCallback;

        public MvxCustomRecyclerAdapter()
        {
        }

        public MvxCustomRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        private ICommand _itemContextCommand;
        public ICommand ItemContextCommand
        {
            get
            {
                return _itemContextCommand;
            }
            set
            {
                // Reassigning the same command returns early, so no warning is traced.
                if (_itemContextCommand == value) return;
                // Holders already created keep the command they were given at creation, so
                // replacing a non-null command only affects rows created afterwards.
                if (_itemContextCommand != null)
                {
                    MvxTrace.Warning("Changing ModifiedItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _itemContextCommand = value;
            }
        }

        private ICommand _firstItemCommand;
        public ICommand FirstItemCommand
        {
            get
            {
                return _firstItemCommand;
            }
            set
            {
                if (_firstItemCommand == value) return;
                if (_firstItemCommand != null)
                {
                    MvxTrace.Warning("Changing FirstItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _firstItemCommand = value;
            }
        }

        private ICommand _secondItemCommand;
        public ICommand SecondItemCommand
        {
            get
            {
                return _secondItemCommand;
            }
            set
            {
                if (_secondItemCommand == value) return;
                if (_secondItemCommand != null)
                {
                    MvxTrace.Warning("Changing SecondItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _secondItemCommand = value;
            }
        }

        private ICommand _thirdItemCommand;
        public ICommand ThirdItemCommand
        {
            get
            {
                return _thirdItemCommand;
            }
            set
            {
                if (_thirdItemCommand == value) return;
                if (_thirdItemCommand != null)
                {
                    MvxTrace.Warning("Changing ThirdItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _thirdItemCommand = value;
            }
        }

        private ICommand _fourthItemCommand;
        public ICommand FourthItemCommand
        {
            get
            {
                return _fourthItemCommand;
            }
            set
            {
                if (_fourthItemCommand == value) return;
                if (_fourthItemCommand != null)
                {
                    MvxTrace.Warning("Changing FourthItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _fourthItemCommand = value;
            }
        }

        private ICommand _errorItemCommand;
        public ICommand ErrorItemCommand
        {
            get
            {
                return _errorItemCommand;
            }
            set
            {
                if (_errorItemCommand == value) return;
                if (_errorItemCommand != null)
                {
                    MvxTrace.Warning("Changing ErrorItemCommand may cause inconsistencies where some items still call the old command.");
                }

                _errorItemCommand = value;
            }
        }

        /// <summary>
        /// Predicate handed to each holder as its ShowKebabAction, copied at creation like the
        /// commands.
        /// </summary>
        private Func<bool> _showKebabAction;
        public Func<bool> ShowKebabAction
        {
            get
            {
                return _showKebabAction;
            }
            set
            {
                if (_showKebabAction == value) return;
                if (_showKebabAction != null)
                {
                    MvxTrace.Warning("Changing ShowKebabAction may cause inconsistencies where some items still call the old command.");
                }

                _showKebabAction = value;
            }
        }

        /// <summary>
        /// Raised after a kebab toggle with the toggled holder's IsKebabMenuOpen value, except
        /// during the nested toggle that closes the previous row.
        /// </summary>
        public event EventHandler<bool> OnAdditionalMenuVisibilityChange;

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            // Base binding runs first, then the holder is reset, so the reset applies to the
            // freshly bound row. The cast holds because OnCreateViewHolder only creates
            // MvxCustomRecyclerViewHolder instances.
            base.OnBindViewHolder(holder, position);

            ((MvxCustomRecyclerViewHolder)holder).Reset();
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) 
        {
            // Each holder gets its own binding context, built from the parent's Context and the
            // adapter's layout inflater.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            var viewHolder = new MvxCustomRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
                ContextCommand = ItemContextCommand,
                FirstCommand = FirstItemCommand,
                SecondCommand = SecondItemCommand,
                ThirdCommand = ThirdItemCommand,
                FourthCommand = FourthItemCommand,
                ErrorCommand = ErrorItemCommand,
                ShowKebabAction = ShowKebabAction,
            };

            // Subscribing here links every created holder to the shared one-open-menu tracking.
            viewHolder.KebabMenuToggled += OnKebabMenuToggled;
            // Called after the initializer, so it sees the commands and ShowKebabAction already
            // assigned.
            viewHolder.AdjustContextButtonVisibility();
            return viewHolder;
        }

        /// <summary>
        /// Forgets the last toggled row, so the next toggle closes nothing, and clears the skip
        /// flag.
        /// </summary>
        public void ResetLastClickedItem()
        {
            _lastClickedItem = null;
            _skipCallback = false;
        }

        protected void OnKebabMenuToggled(object sender, EventArgs e)
        {
            // sometimes, when kebab menu is switched automatically (e.g. on adapter's ItemClick), this event
            // gets called twice for the same item (since it's attached to visibility change)
            // for the second time, the _lastClickedItem will actually already be the same item
            // so we cannot close the menu
            if (_lastClickedItem != null && _lastClickedItem != sender && _lastClickedItem.IsKebabMenuOpen)
            {
                // Example: row A's menu is open and row B is toggled. A is closed here, and if
                // that re-enters this method with sender A, _lastClickedItem equals A, so nothing
                // further is closed, and the flag suppresses the event for A.
                _skipCallback = true;
                try
                {
                    _lastClickedItem.ToggleMenuVisibility();
                }
                finally
                {
                    // Clearing the flag in finally keeps later toggles from being silenced if
                    // closing A throws.
                    _skipCallback = false;
                }
            }

            // B becomes the row to close on the next toggle of another row.
            _lastClickedItem = sender as MvxCustomRecyclerViewHolder;

            // Listeners hear only about the row the user toggled, B in the example, with its
            // current open state.
            if (OnAdditionalMenuVisibilityChange != null && !_skipCallback)
                OnAdditionalMenuVisibilityChange(this, _lastClickedItem.IsKebabMenuOpen);
        }

    }
}
