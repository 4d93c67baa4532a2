/*
 * Shows the current track's artwork in a large square and the next track's artwork peeking in from
 * the right edge, and animates both when tracks change. The first two children are taken as those
 * two CacheImageViews once the layout is attached. Initialize then slides both into place and
 * creates the gesture detector, which DispatchTouchEvent feeds. Dragging the peeking image left
 * fades in BackgroundFader, and lifting the finger either springs it back or, past half its width,
 * runs SkipCommand. DisplayNextTrackImage arcs the peeking image onto the primary spot, swaps the
 * two references and slides the other view back in as the new peek.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Droid.CustomAnimation;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using Java.Lang;
using Size = System.Drawing.Size;
using View = Android.Views.View;

namespace GarvaTo.Droid.UIControls
{
    public class TrackImageSwapper : RelativeLayout, GestureDetector.IOnGestureListener, View.IOnTouchListener
    {
        /// <summary>
        /// Fraction of the secondary view's width that a drag may pull it left; releasing beyond it
        /// counts as a skip.
        /// </summary>
        private const float MaxArtworkPeek = 0.5f;

        #region Private Vars

        private IDispatcher _dispatcher;
        private Size _screenSize = Size.Empty;
        private Uri _currentTrackArtwork;
        private Uri _nextTrackArtwork;
        private CacheImageView _primaryView;
        private CacheImageView _secondaryView;
        /// <summary>
        /// These pixel sizes are loaded lazily, and 0 means not yet read, so a resource that really
        /// resolves to 0 is re-read on every access.
        /// </summary>
        private int _secondaryViewPeek;
        private int _secondaryViewTopMargin;
        private int _statusBarHeight;
        /// <summary>
        /// Accumulated horizontal drag of the secondary view, negative when dragged left. It is
        /// reset to 0 after a spring-back or a track change, and OnTouch treats a primary tap as a
        /// click only while it is 0.
        /// </summary>
        private int _secondaryViewXOffset;
        private GestureDetector _gestureDetector;

        #endregion

        #region Overrides

        /// <summary>
        /// Every touch reaches the gesture detector before normal dispatch, so a drag over either
        /// child still drives OnScroll. The detector's result is ignored, and the children still
        /// get the event.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (_gestureDetector != null)
            {
                _gestureDetector.OnTouchEvent(ev);
            }
            else
            {
                Logger.Warning(this, "_gestureDetector is null, has initialize been called via PlayerViewStateMachine?");
            }
            
            return base.DispatchTouchEvent(ev);
        }
        
        #endregion

        #region Public Properties

        public bool SkipRestricted { get; set; }

        public event EventHandler TrackChangeAnimationFinished;

        /// <summary>
        /// Restricted and MixIn streams are resticted
        /// </summary>
        public bool HideSecondaryImage { get; set; }

        public View HolderView { get; set; }

        public View BackgroundFader { get; set; }

        public Action SkipCommand { get; set; }

        public IMusicCommand PrimaryClickCommand { get; set; }

        #endregion

        #region Properties

        private IDispatcher Dispatcher
        {
            // Resolved from the Mvx container on first use and then cached.
            get { return _dispatcher ?? (_dispatcher = Mvx.Resolve<IDispatcher>()); }
        }

        private int SecondaryViewPeek
        {
            get { return _secondaryViewPeek == 0 ? _secondaryViewPeek = Resources.GetDimensionPixelSize(Resource.Dimension.player_panel_and_pin_size) : _secondaryViewPeek; }
        }

        private int SecondaryViewTopMargin
        {
            get { return _secondaryViewTopMargin == 0 ? _secondaryViewTopMargin = Resources.GetDimensionPixelSize(Resource.Dimension.status_bar_and_player_margin) : _secondaryViewTopMargin; }
        }

        private int StatusBarHeight
        {
            get { return _statusBarHeight == 0 ? _statusBarHeight = Resources.GetDimensionPixelSize(Resources.GetIdentifier("status_bar_height", "dimen", "android")) : _statusBarHeight; }
        }

        private Size ScreenSize
        {
            // Display size in pixels, read on first access and then cached.
            get
            {
                if (_screenSize.IsEmpty)
                {
                    _screenSize.Width = Resources.DisplayMetrics.WidthPixels;
                    _screenSize.Height = Resources.DisplayMetrics.HeightPixels;
                }

                return _screenSize;
            }
        }

        private int PrimaryViewSize
        {
            get { return HolderView.Height; }
        }

        private Point PrimaryViewPosition
        {
            // Top-left of HolderView's visible rectangle on screen, moved up by the status bar
            // height; the primary image is placed here so it lines up with HolderView.
            get
            {
                Rect visibleRect = new Rect();
                HolderView.GetGlobalVisibleRect(visibleRect);
                return new Point(visibleRect.Left, visibleRect.Top - StatusBarHeight);
            }
        }

        private int SecondaryViewSize
        {
            // Runs from the secondary top margin down to the primary image's bottom edge. For
            // example, primary Y 200, size 600 and margin 100 give 700.
            get { return (PrimaryViewPosition.Y + PrimaryViewSize) - SecondaryViewTopMargin; }
        }

        private Point SecondaryViewPosition
        {
            // Leaves SecondaryViewPeek pixels on screen: a screen width of 1080 and a peek of 120
            // put it at X 960.
            get { return new Point(ScreenSize.Width - SecondaryViewPeek, SecondaryViewTopMargin); }
        }

        #endregion

        #region Constructors

        public TrackImageSwapper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Only this constructor hooks attach and detach, so children are resolved
            // automatically only for views inflated from layout XML.
            ViewAttachedToWindow += OnViewAttachedToWindow;
            ViewDetachedFromWindow += OnViewDetachedFromWindow;
        }

        public TrackImageSwapper(Context context) : base(context)
        {
        }

        protected TrackImageSwapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        
        #endregion

        #region Public Methods

        internal void UpdateNextTrackImage(Uri artworkForNextTrack)
        {
            // Changes only the image of the peeking view, without moving it.
            SetImageViewImage(_secondaryView, artworkForNextTrack);
        }
        
        #endregion

        #region Private methods

        private void OnViewAttachedToWindow(object sender, ViewAttachedToWindowEventArgs e)
        {
            HideChildrenExcludingFirst();
            // Unsubscribes, so the children are resolved and the failure handlers are added only
            // on the first attach.
            ViewAttachedToWindow -= OnViewAttachedToWindow;
        }

        /// <summary>
        /// Child order matters: index 0 becomes the primary view and index 1 the secondary, and any
        /// other view types throw. The secondary starts invisible until an initialize call
        /// positions it.
        /// </summary>
        public void HideChildrenExcludingFirst()
        {
            _primaryView = GetChildAt(0) as CacheImageView;
            _secondaryView = GetChildAt(1) as CacheImageView;

            if (_primaryView == null || _secondaryView == null)
            {
                throw new System.FieldAccessException("Controls should be CacheImageViews");
            }

            _primaryView.FailureLoad += ImageCacheFailure;
            _secondaryView.FailureLoad += ImageCacheFailure;

            SetImageViewVisibility(_secondaryView, ViewStates.Invisible);
        }

        private void OnViewDetachedFromWindow(object sender, ViewDetachedFromWindowEventArgs viewDetachedFromWindowEventArgs)
        {
            _primaryView.FailureLoad -= ImageCacheFailure;
            _secondaryView.FailureLoad -= ImageCacheFailure;
        }

        private void ImageCacheFailure(object sender, EventArgs eventArgs)
        {
            // On a failed load the view falls back to the icon drawable.
            SetImageViewImage(sender as CacheImageView);
        }

        /// <summary>
        /// Places both images directly at their final spots, and a null current artwork falls back
        /// to the next one. It creates no gesture detector or touch listeners, so drags and taps
        /// stay inactive unless Initialize is also called.
        /// </summary>
        public void InitializeWithoutAnimation(Uri currentTrackArtwork, Uri nextTrackArtwork)
        {
            if (currentTrackArtwork == null)
            {
                currentTrackArtwork = nextTrackArtwork;
            }

            _currentTrackArtwork = currentTrackArtwork;
            _nextTrackArtwork = nextTrackArtwork;
            SetArtworkImagesWithoutAnimation();
        }

        private void SetArtworkImagesWithoutAnimation()
        {
            SetImageViewPosition(_primaryView, PrimaryViewPosition.X, PrimaryViewPosition.Y);
            SetImageViewSize(_primaryView, PrimaryViewSize, PrimaryViewSize);
            SetImageViewImage(_primaryView, _currentTrackArtwork);
            SetImageViewVisibility(_primaryView, ViewStates.Visible);

            if (HideSecondaryImage == false)
            {
                SetImageViewPosition(_secondaryView, SecondaryViewPosition.X, SecondaryViewPosition.Y);
                SetImageViewSize(_secondaryView, SecondaryViewSize, SecondaryViewSize);
                SetImageViewImage(_secondaryView, _nextTrackArtwork);
                SetImageViewVisibility(_secondaryView, ViewStates.Visible);
            }
            else
            {
                SetImageViewVisibility(_secondaryView, ViewStates.Gone);
            }
        }

        /// <summary>
        /// Needs the children already resolved by HideChildrenExcludingFirst, because it animates
        /// them and adds touch listeners to them. A null current artwork falls back to the next
        /// one.
        /// </summary>
        public void Initialize(Uri currentTrackArtwork, Uri nexttrackArtwork)
        {
            _gestureDetector = new GestureDetector(this);

            if (currentTrackArtwork == null)
            {
                currentTrackArtwork = nexttrackArtwork;
            }

            _currentTrackArtwork = currentTrackArtwork;
            _nextTrackArtwork = nexttrackArtwork;

            Initialize();

            _primaryView.SetOnTouchListener(this);
            _secondaryView.SetOnTouchListener(this);
        }

        private void Initialize()
        {
            AnimateSecondaryImageIntoStartPostion(_nextTrackArtwork);
        }

        /// <summary>
        /// Starts the secondary just past the right screen edge and overshoots it into its peek
        /// spot over 400 ms; only then does its end action bring the primary in. When the secondary
        /// is hidden, the primary animates at once.
        /// </summary>
        private void AnimateSecondaryImageIntoStartPostion(Uri nextTrackArtwork)
        {
            if (_secondaryView != null && !HideSecondaryImage)
            {
                SetImageViewVisibility(_secondaryView, ViewStates.Invisible);
                SetImageViewPosition(_secondaryView, ScreenSize.Width, SecondaryViewPosition.Y);
                SetImageViewSize(_secondaryView, SecondaryViewSize, SecondaryViewSize);
                SetImageViewImage(_secondaryView, nextTrackArtwork);

                SetImageViewVisibility(_secondaryView, ViewStates.Visible);
                _secondaryView.Animate()
                    .WithLayer()
                    .TranslationX(SecondaryViewPosition.X)
                    .SetInterpolator(new OvershootInterpolator())
                    .SetDuration(400)
                    .WithEndAction(new Runnable(() => AnimatePrimaryToStartPostion(_currentTrackArtwork)))
                    .Start();
            }

            if (HideSecondaryImage)
            {
                AnimatePrimaryToStartPostion(_currentTrackArtwork);
            }
        }


        private void AnimatePrimaryToStartPostion(Uri currentTrackArtwork)
        {
            if (_primaryView != null)
            {
                SetImageViewVisibility(_primaryView, ViewStates.Invisible);
                // The primary starts mirrored to the left of its target X and slides in after 150
                // ms, over 200 ms.
                SetImageViewPosition(_primaryView, (-1 * PrimaryViewPosition.X), PrimaryViewPosition.Y);
                SetImageViewSize(_primaryView, PrimaryViewSize, PrimaryViewSize);
                SetImageViewImage(_primaryView, currentTrackArtwork);

                SetImageViewVisibility(_primaryView, ViewStates.Visible);
                _primaryView.Animate()
                    .TranslationX(PrimaryViewPosition.X)
                    .WithLayer()
                    .SetStartDelay(150)
                    .SetDuration(200)
                    .SetInterpolator(new LinearInterpolator())
                    .Start();
            }
        }

        private void SetImageViewVisibility(CacheImageView view, ViewStates visibility)
        {
            if (view != null)
            {
                view.Visibility = visibility;
            }
        }

        private void SetImageViewPosition(CacheImageView view, int x, int y)
        {
            if (view != null)
            {
                view.SetX(x);
                view.SetY(y);
            }
        }

        /// <summary>
        /// distanceX from the gesture detector is positive when the finger moves left, so negating
        /// it makes leftward drags push the offset negative. The offset keeps accumulating even
        /// after the position stops updating at the peek limit.
        /// </summary>
        private void SetXSecondaryView(int x)
        {
            _secondaryViewXOffset += -x;

            var calculatedPosition = SecondaryViewPosition.X + _secondaryViewXOffset;

            // Don't allow peek to go too far.
            if ((-_secondaryViewXOffset < (_secondaryView.MeasuredWidth * MaxArtworkPeek)))
            {
                _secondaryView.SetX(calculatedPosition);
                // Fader alpha grows with leftward drag and is full at half the width: width 400
                // and offset -100 give 100 / 200 = 0.5. Rightward drags clamp it to 0.
                var backgroundAlpha = System.Math.Min(System.Math.Max(-_secondaryViewXOffset, 0), _secondaryView.MeasuredWidth/2)/(_secondaryView.MeasuredWidth/2.0f);
                BackgroundFader.Alpha = backgroundAlpha;
            }
        }

        private void ResetArtworkPeek()
        {
            // Clears the drag and springs the secondary back to its peek spot. The fader fade-out
            // starts together with the spring, not after it.
            _secondaryViewXOffset = 0;
            var secondaryViewAnimation = _secondaryView.Animate()
                .TranslationX(SecondaryViewPosition.X)
                .SetDuration(400)
                .WithLayer()
                .SetInterpolator(new OvershootInterpolator(1.5f));

            var backgroundFadeAnimation = BackgroundFader.Animate().Alpha(0).SetDuration(200).WithLayer();
            secondaryViewAnimation.WithStartAction(new Runnable(() => backgroundFadeAnimation.Start()));
            secondaryViewAnimation.Start();
        }

        private static void SetImageViewSize(CacheImageView view, int width, int height)
        {
            if (view != null)
            {
                // Writes the layout params back and requests layout so the new size takes effect.
                var param = view.LayoutParameters;
                param.Width = width;
                param.Height = height;
                view.LayoutParameters = param;
                view.RequestLayout();
            }
        }

        private void SetImageViewImage(CacheImageView view, Uri image = null)
        {
            if (view != null)
            {
                if (image != null)
                {
                    // Absolute URIs pass their AbsoluteUri string and relative ones pass
                    // ToString(); a null image shows the icon drawable instead.
                    view.ImageUrl = image.IsAbsoluteUri ? image.AbsoluteUri : image.ToString();
                }
                else
                {
                    view.SetImageResource(Resource.Drawable.icon);
                }
            }
        }
        
        public void HideCurrentTrackImage(Uri currentTrackArtwork, Uri nexttrackArtwork)
        {
            // Both artwork fields and the slide-out are set inside the dispatcher's ToUi callback.
            Dispatcher.ToUi(() =>
            {
                _currentTrackArtwork = currentTrackArtwork;
                _nextTrackArtwork = nexttrackArtwork;

                MovePrimaryImageOffScreen();
            });
        }

        private void MovePrimaryImageOffScreen()
        {
            var currentImageAnimation = ViewAnimator.GetViewAnimator(_primaryView, AnimationType.SlideLeftOut);
            currentImageAnimation.SetDuration(600);
            currentImageAnimation.SetStartDelay(100);
            currentImageAnimation.SetInterpolator(new AnticipateOvershootInterpolator(1.5f));
            // Once the slide-out ends, the primary view is loaded with the next track's artwork.
            currentImageAnimation.WithEndAction(new Runnable(() => SetImageViewImage(_primaryView, _nextTrackArtwork)));
            currentImageAnimation.Start();
        }

        public void HideTrackImages()
        {
            AnimateTrackImageHide();
        }

        private void AnimateTrackImageHide()
        {
            // The primary slides out to the left over 250 ms, and when that ends the secondary
            // leaves to the right.
            ViewAnimator.GetViewAnimator(_primaryView, AnimationType.SlideLeftOut)
                .SetDuration(250)
                .SetInterpolator(new AnticipateOvershootInterpolator())
                .WithEndAction(new Runnable(AnimateSecondaryImageOffScreen))
                .Start();
        }

        private void AnimateSecondaryImageOffScreen()
        {
            _secondaryView.Animate().WithLayer().TranslationX(ScreenSize.Width).SetStartDelay(150).SetDuration(450).Start();
        }
        
        public void DisplayNextTrackImage()
        {
            AnimateSecondaryImageIntoPrimaryLocation();
        }

        private void AnimateSecondaryImageIntoPrimaryLocation()
        {
            // The arc starts wherever the drag left the secondary (peek X plus offset), at its own
            // size, and ends at the primary's position and size.
            var packshotArcAnimation = new PackshotArcAnimation(
                OnPackshotArcComplete,
                _secondaryView,
                SecondaryViewSize,
                PrimaryViewSize,
                SecondaryViewPosition.X + _secondaryViewXOffset,
                SecondaryViewPosition.Y,
                PrimaryViewPosition.X,
                PrimaryViewPosition.Y);
            packshotArcAnimation.Start();
        }

        private void OnPackshotArcComplete()
        {
            // Swaps first, so the following peek animation moves the view that was primary, not
            // the one that just arrived.
            SwapPrimaryAndSecondary();
            AnimateSecondaryToPeekPostion();

            BackgroundFader.Animate().WithLayer().Alpha(0).SetDuration(200).Start();
        }

        private void SwapPrimaryAndSecondary()
        {
            // After the swap, _primaryView names the view now in the primary spot, and the touch
            // listeners are set again on both views.
            var placeholder = _primaryView;
            _primaryView = _secondaryView;
            _secondaryView = placeholder;

            _primaryView.SetOnTouchListener(this);
            _secondaryView.SetOnTouchListener(this);
        }

        private void AnimateSecondaryToPeekPostion()
        {
            // Jumps the new secondary to the right screen edge, resizes it and overshoots it into
            // the peek spot over 500 ms. TrackChangeAnimationFinished is raised when that ends.
            SetImageViewPosition(_secondaryView, ScreenSize.Width, SecondaryViewPosition.Y);
            SetImageViewSize(_secondaryView, SecondaryViewSize, SecondaryViewSize);
            _secondaryView.Animate()
                .WithLayer()
                .TranslationX(SecondaryViewPosition.X)
                .SetInterpolator(new OvershootInterpolator())
                .SetDuration(500)
                .WithEndAction(new Runnable(() => TrackChangeAnimationFinished.SafeInvoke(this, new EventArgs())))
                .Start();

            // Cleared once the arc no longer needs it, so the next drag starts fresh and primary
            // taps count as clicks again.
            _secondaryViewXOffset = 0;
        }

        #endregion

        #region IOnGestureListener Implementation

        public bool OnDown(MotionEvent e)
        {
            return false;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Drags move the peeking image only while it is shown. DispatchTouchEvent ignores the
            // return value.
            if (HideSecondaryImage == false)
            {
                SetXSecondaryView((int)distanceX);
            }

            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

        #endregion

        #region IOnTouchListener implementation

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only finger-up is acted on, and every event this listener sees is consumed by
            // returning true.
            if (e.Action == MotionEventActions.Up)
            {
                // A primary tap counts as a click only when there is no drag offset; a release on
                // either view after a drag goes to the peek handling.
                if (v == _primaryView && _secondaryViewXOffset == 0)
                {
                    OnPrimaryViewTouch(e);
                }
                else if (v == _secondaryView || v == _primaryView)
                {
                    OnSecondaryViewTouch(e);
                }
            }
            return true;
        }

        private void OnPrimaryViewTouch(MotionEvent e)
        {
            if (PrimaryClickCommand != null)
            {
                PrimaryClickCommand.Execute();
            }
        }

        private void OnSecondaryViewTouch(MotionEvent e)
        {
            // A release short of half the width springs the image back; otherwise a skip is
            // requested.
            if (-_secondaryViewXOffset < _secondaryView.MeasuredWidth * MaxArtworkPeek)
            {
                ResetArtworkPeek();
            }
            else
            {
                SkipCommand();

                // if we're unable to skip do reset the artwork peek ourself
                // rather than having someone else to do it
                if (SkipRestricted)
                {
                    ResetArtworkPeek();
                }
            }
        }

        #endregion

        #region Public Methods

        public void AdjustPlayerDetails(IPlayerDetails playerDetails)
        {
            if (playerDetails != null)
            {
                // Had to invert these due to some sort of Xamarin Android bug
                SetImageViewImage(_primaryView, playerDetails.ArtworkForNextTrack);
                SetImageViewImage(_secondaryView, playerDetails.Artwork);                
            }
        }
        #endregion
    }
}
