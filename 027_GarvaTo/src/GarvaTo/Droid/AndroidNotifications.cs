using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using GarvaTo.Features;
using GarvaTo.Features.Notifications;
using Android.Views;
using Android.Graphics;

namespace GarvaTo.Droid
{
  /// <summary>
  /// Shows one toast at a time; a new message cancels the previous one first.
  /// </summary>
  public class AndroidNotifications : INotifications
  { 
    Handler closeToastHandler;
    Toast toast;

    public void ShowNotification(NotificationType type, Action onTap, string title)
    {
      var context = Application.Context.ApplicationContext;
      DismissOldToastIfVisible();

      DisplayNewToastMessage(context, title);
      var displayTime = GetToastDisplayTime(type);
      CloseToastAfterPeriod(displayTime);
    }


    void DismissOldToastIfVisible()
    {
      if (toast != null)
      {
        toast.Cancel(); // As the toast wont be shown if cancelled then no animation errors will appear
        toast = null;
      }
    }

    void DisplayNewToastMessage(Context context, string message)
    {
      toast = Toast.MakeText(context, message, ToastLength.Long);
      // The offset is 80 dp from the bottom; at density 2.0 that is 160 px.
      toast.SetGravity(GravityFlags.Bottom, 0, DpToPx(context, 80));

      var toastView = toast.View;
      toastView.SetBackgroundResource(Resource.Drawable.message_toast_background);

      var toastText = toastView.FindViewById<TextView>(Android.Resource.Id.Message);
      toastText.SetTextColor(Color.White);
      toastText.SetPadding(DpToPx(context, 28), toastText.PaddingTop, DpToPx(context, 28), toastText.PaddingBottom);
      toastText.SetShadowLayer(0, 0, 0, Color.Black);

      toast.Show();
    }

    int DpToPx(Context context, int dp)
    {
      float density = context.Resources.DisplayMetrics.Density;
      // Truncates toward zero: 28 dp at density 1.33 gives 37 px, not 37.24.
      return (int)(dp * density);
    }

    // The notification type's value is the display time in ms.
    int GetToastDisplayTime(NotificationType type)
    {
      return (int)type;
    }

    // We need a handler because of the animation that happens when a toast is closed. If we take up the space to early the app icon will stop it being dismissed.
    void CloseToastAfterPeriod(int timeMS)
    {
      if (closeToastHandler == null)
      {
        // Handler() binds to the calling thread's looper, so the first call must come from a
        // thread with a looper, normally the UI thread.
        closeToastHandler = new Handler();
      }

      // Make sure we don't try to close multiple times
      closeToastHandler.RemoveCallbacks(DismissOldToastIfVisible);
      // Closing through the handler lets the on-screen time follow the notification type rather
      // than ToastLength.Long.
      closeToastHandler.PostDelayed(DismissOldToastIfVisible, timeMS);
    }
  }
}
