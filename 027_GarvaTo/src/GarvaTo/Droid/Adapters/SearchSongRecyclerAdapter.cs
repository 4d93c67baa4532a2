/*
 * Shows search results in a RecyclerView whose rows each have a slide-out menu. The adapter builds
 * every holder with its own binding context and passes on its click and command callbacks. The
 * holder's row tap slides the menu open or shut by animating two views' translationX together.
 * Three menu buttons run the first, second and third commands. A tap also subscribes to the bound
 * SearchResult's PropertyChanged so certain download statuses close the menu. Reset drops that
 * subscription and snaps the views closed, with a lock guarding the subscription fields the two
 * share.
 */
using System;
using System.ComponentModel;

using Android.Animation;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;

using GarvaTo.Models;
using Nokia.Music.Types;

namespace GarvaTo.Droid.Adapters
{
    /// <summary>
    /// Adapter whose only change from its base is the holder type it creates and the callbacks it
    /// gives each one.
    /// </summary>
    public class SearchSongRecyclerAdapter : MvxCustomRecyclerAdapter
    {
        public SearchSongRecyclerAdapter() { }

        public SearchSongRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext) { }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets a new binding context built from the parent's Context and the
            // adapter's layout inflater, and its view is inflated with that context.
            var context = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            // The adapter's callbacks are read here, when the holder is created, and handed to its
            // Click, LongClick and command properties.
            return new SearchSongRecyclerViewHolder(InflateViewForHolder(parent, viewType, context), context)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
                FirstCommand = FirstItemCommand,
                SecondCommand = SecondItemCommand,
                ThirdCommand = ThirdItemCommand,
                ErrorCommand = ErrorItemCommand
            };
        }
    }

    public class SearchSongRecyclerViewHolder : MvxCustomRecyclerViewHolder
    {
        /// <summary>
        /// True exactly while _statusHandler is attached to _subscribedProduct; the two fields are
        /// set and cleared together under the lock.
        /// </summary>
        private bool _attachedPropChange;
        private SearchResult<Product> _subscribedProduct;
        private PropertyChangedEventHandler _statusHandler;
        /// <summary>
        /// Guards the three subscription fields, which both the tap handler and Reset read and
        /// change.
        /// </summary>
        private object _lockOject = new object();

        public SearchSongRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context) { }

        internal override void AttachItemCommands(View itemView)
        {
            // Every handler below sits inside this check, so without the main container neither
            // the row tap nor any of the three menu buttons is wired.
            var rlMainContainer = itemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMainContainer);
            if (rlMainContainer != null)
            {
                rlMainContainer.Click += (sender, e) =>
                    {
                        // When the bound item is not a SearchResult<Product>, the tap only toggles
                        // the menu and no status subscription is made.
                        var searchProduct = DataContext as SearchResult<Product>;
                        if (searchProduct != null)
                        {
                            // The subscription is made before the menu opens, so a status change
                            // during the slide animation can already close it.
                            RespondToDownloadStatusChange(searchProduct);
                        }

                        ToggleMenuVisibility(itemView);
                    };

                var llFirstCommand = itemView.FindViewById<LinearLayout>(Resource.Id.TvBtnSearchAddToPlaylist);
                if (llFirstCommand != null)
                {
                    // Each menu button runs its command through ExecuteCommandOnItem rather than
                    // invoking it directly.
                    llFirstCommand.Click += (sender, e) => ExecuteCommandOnItem(FirstCommand);
                }

                var llSecondCommand = itemView.FindViewById<LinearLayout>(Resource.Id.TvBtnSearchFollow);
                if (llSecondCommand != null)
                {
                    llSecondCommand.Click += (sender, e) => ExecuteCommandOnItem(SecondCommand);
                }

                var llThirdCommand = itemView.FindViewById<LinearLayout>(Resource.Id.TvBtnSearchAddToQueue);
                if (llThirdCommand != null)
                {
                    llThirdCommand.Click += (sender, e) => ExecuteCommandOnItem(ThirdCommand);
                }
            }
        }

        /// <summary>
        /// At most one handler is attached per holder, on the SearchResult bound at the latest tap.
        /// It is moved when a different SearchResult is tapped and removed on Reset.
        /// </summary>
        void RespondToDownloadStatusChange(SearchResult<Product> searchProduct){
            lock(_lockOject){
                // Tapping a different result than the one subscribed first detaches the old
                // handler, so the holder never listens to two results at once.
                if(_attachedPropChange && !ReferenceEquals(_subscribedProduct, searchProduct)){
                    _subscribedProduct.PropertyChanged -= _statusHandler;
                    _subscribedProduct = null;
                    _attachedPropChange = false;
                }
                // Tapping the same result again finds the flag already set and keeps the existing
                // handler, so repeated taps add no duplicates.
                if(!_attachedPropChange){
                    _attachedPropChange = true;
                    _subscribedProduct = searchProduct;


                    // The lambda captures the searchProduct parameter rather than the field, so
                    // each handler compares DataContext against the result it was made for.
                    _statusHandler = (sender, args) => {
                        // Property names are compared ignoring case. The handler acts only while
                        // this holder's DataContext is the SearchResult it was attached to.
                        if(args.PropertyName.Equals("DownloadStatus", StringComparison.CurrentCultureIgnoreCase) 
                           && ReferenceEquals(DataContext, searchProduct)){

                            // Only the four statuses grouped first close the menu; every other
                            // status, including unknown values through default, leaves it as it
                            // is.
                            switch(searchProduct.DownloadStatus){

                                // Closed menu states
                                case Features.Download.DownloadStatus.DownloadAvailable:
                                case Features.Download.DownloadStatus.DownloadAvailableOnDevice:
                                case Features.Download.DownloadStatus.DownloadInErrorState:
                                case Features.Download.DownloadStatus.CurrentlyNotAvailableForDownload:
                                    // These all refresh, close the menu modal
                                    HideMenu();
                                    break;

                                // No op cases
                                case Features.Download.DownloadStatus.Inactive:
                                case Features.Download.DownloadStatus.PendingDownload:
                                case Features.Download.DownloadStatus.IsFollowing:
                                case Features.Download.DownloadStatus.IsProcessing:
                                case Features.Download.DownloadStatus.Paused:
                                case Features.Download.DownloadStatus.ActionRequired:
                                case Features.Download.DownloadStatus.AwaitingActionToStop:
                                case Features.Download.DownloadStatus.Downloading:
                                case Features.Download.DownloadStatus.LocationReceived:
                                default:
                                    // no op
                                    break;
                            }
                        }
                    };
                    // The handler is attached last, after the fields already record it, so Reset
                    // and the next tap can find and remove it.
                    searchProduct.PropertyChanged += _statusHandler;
                }
            }

        }

        /// <summary>
        /// Animates the menu closed: unlike ToggleMenuVisibility it always targets translationX 0,
        /// so a menu that is already shut stays shut.
        /// </summary>
        void HideMenu(){ 

            var rlMainContainer = base.ItemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMainContainer);
            if (rlMainContainer != null)
            {
                var menuContainerRelativeLayout = base.ItemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMenu);
                var menuContainerLinearLayout = rlMainContainer.FindViewById<LinearLayout>(Resource.Id.LlSearchProduct);

                if (menuContainerRelativeLayout != null)
                {
                    var translationToUse = 0;

                    // The int target 0 is passed as a float end value; with a single value the
                    // animator starts from the view's current translation.
                    var menuContainerAnimator = ObjectAnimator.OfFloat(menuContainerLinearLayout, "translationX", translationToUse);
                    menuContainerAnimator.SetInterpolator(new Android.Views.Animations.OvershootInterpolator());
                    menuContainerAnimator.SetDuration(250);

                    var menuItemAnimator = ObjectAnimator.OfFloat(menuContainerRelativeLayout, "translationX", translationToUse);
                    menuItemAnimator.SetInterpolator(new Android.Views.Animations.OvershootInterpolator());
                    menuItemAnimator.SetDuration(250);

                    menuContainerAnimator.Start();
                    menuItemAnimator.Start();
                }
            }
        }

        /// <summary>
        /// Detaches any status handler and moves both views to zero translation at once without
        /// animation, so the holder starts with its menu shut whatever row it shows next.
        /// </summary>
        public override void Reset()
        {
            lock(_lockOject){
                if(_attachedPropChange){
                    _subscribedProduct.PropertyChanged -= _statusHandler;
                    _subscribedProduct = null;
                    _attachedPropChange = false;
                }
            }

            var rlMainContainer = base.ItemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMainContainer);
            if(rlMainContainer != null)
            {
                var menuContainerRelativeLayout = base.ItemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMenu);
                var menuContainerLinearLayout = rlMainContainer.FindViewById<LinearLayout>(Resource.Id.LlSearchProduct);

                if (menuContainerRelativeLayout != null)
                {
                    menuContainerLinearLayout.TranslationX = 0.0f;
                    menuContainerRelativeLayout.TranslationX = 0.0f;
                }
            }
        }

        /// <summary>
        /// Opens or closes the menu by sliding the row content and the menu container left by the
        /// menu's own width, or back to zero.
        /// </summary>
        private void ToggleMenuVisibility(View itemView)
        {
            var rlMainContainer = itemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMainContainer);
            if (rlMainContainer != null)
            {
                var menuContainerRelativeLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.RlSearchProductMenu);
                var menuContainerLinearLayout = rlMainContainer.FindViewById<LinearLayout>(Resource.Id.LlSearchProduct);

                if (menuContainerRelativeLayout != null)
                {
                    var translationToUse = 0;

                    // The cast truncates toward zero, so only a translation between -1 and 1
                    // counts as closed. Example: a 300-pixel-wide menu at 0 targets -300, while at
                    // -300 it targets 0.
                    if ((int)menuContainerRelativeLayout.TranslationX == 0)
                    {
                        translationToUse = menuContainerRelativeLayout.Width * -1;
                    }

                    var menuContainerAnimator = ObjectAnimator.OfFloat(menuContainerLinearLayout, "translationX", translationToUse);
                    menuContainerAnimator.SetInterpolator(new Android.Views.Animations.OvershootInterpolator());
                    menuContainerAnimator.SetDuration(250);

                    var menuItemAnimator = ObjectAnimator.OfFloat(menuContainerRelativeLayout, "translationX", translationToUse);
                    menuItemAnimator.SetInterpolator(new Android.Views.Animations.OvershootInterpolator());
                    menuItemAnimator.SetDuration(250);

                    // Both animators share the same target, interpolator and 250 ms duration, so
                    // the two views move in step.
                    menuContainerAnimator.Start();
                    menuItemAnimator.Start();
                }
            }
        }
    }

}
