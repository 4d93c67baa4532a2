using System;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.Views;

namespace GarvaTo.Droid.ClientSpecific
{
   public interface IServiceConnectionBinder
   {
      /// <summary>Event that is fired when a connection to the service has been made</summary>
      event EventHandler<ServiceEventArgs> ConnectionChanged;

      void Bind(Context context);

      void Unbind(Context context);

      /// <summary>
      /// Associates a view type T with the Android service G it binds to.
      /// </summary>
      void Register<T, G>() where T : ViewBase
                            where G : global::Android.App.Service;
   }
}
