/*
 * Shows a countdown while an audio ad plays. While the fragment is resumed, it listens to the view
 * model's player position changes and writes the text from ManualAdCountdown.Convert into a
 * TextView. The subscription is added in OnResume and removed in OnPause, and both steps are
 * skipped when no view model is set. When the window draws under a translucent navigation bar, the
 * countdown circle is moved clear of it by the navigation bar height.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Helpers;
using GarvaTo.Features;

namespace GarvaTo.Droid.Views
{
  public class AdAudioCompanionFragment : FragmentBase
  {
    private TextView _countdown;
    private IDispatcher _dispatcher;

    public AdAudioCompanionFragment()
      : base(Resource.Layout.AdAudioCompanionFragmentLayout)
    {
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      var view = base.OnCreateView(inflater, container, savedInstanceState);

      _countdown = view.FindViewById<TextView>(Resource.Id.CountDown);
      _dispatcher = Mvx.Resolve<IDispatcher>();

      return view;
    }

    public override void OnResume()
    {
      base.OnResume();
      if (ViewModel != null)
      {
        BaseViewModel.PlayerDetails.PlayPositionChanged += OnPlayPositionChanged;
      }
    }

    public override void OnPause()
    {
      base.OnPause();
      if (ViewModel != null)
      {
        BaseViewModel.PlayerDetails.PlayPositionChanged -= OnPlayPositionChanged;
      }
    }

    private void OnPlayPositionChanged(object sender, PlayerDetailsPositionEventArgs e)
    {
      ApplyPlayerPosition(e.PlayPosition);
    }

    private void ApplyPlayerPosition(TimeSpan playPostion)
    {
      if (_countdown != null)
      {
        // Going through ToUi lets the handler be raised on any thread while the TextView is only
        // touched on the UI thread. The null check skips updates that arrive before OnCreateView
        // has found the view.
        _dispatcher.ToUi(() => _countdown.Text = ManualAdCountdown.Convert(playPostion, BaseViewModel.PlayerDetails));
      }
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
      base.OnViewCreated(view, savedInstanceState);

      if (Activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentNavigation))
      {
        view.FindViewById<View>(Resource.Id.CountDownCircle).AdjustMarginForTranslucence(Activity.Window, 0, ControlsHelper.GetNavigationBarHeight(Activity.ApplicationContext));
      }
    }
  }
}
