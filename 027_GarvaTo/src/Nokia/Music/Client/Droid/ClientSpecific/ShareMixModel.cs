/*
 * Shares a mix link through Android's system chooser. ShareUrl builds a plain-text send intent
 * that carries the URI and wraps it in a chooser titled with the share-button text. It starts the
 * chooser only when the injected device details report a network connection.
 */
using System;
using Android.Content;
using Nokia.Music.ClientSpecific;
using Nokia.Music.Features.ClientSpecific;
using Cirrious.CrossCore.Droid.Platform;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public class ShareMixModel : MvxAndroidTask, IShareMix
    {
        private readonly IDeviceDetails _deviceDetails;

        public ShareMixModel(IDeviceDetails deviceDetails)
        {
            _deviceDetails = deviceDetails;
        }

        public void ShareUrl(Uri uri, string mixName)
        {
            Intent sharingIntent = new Intent(Intent.ActionSend);
            sharingIntent.SetType("text/plain");
            
            Intent chooserIntent = Intent.CreateChooser(sharingIntent,
                    Strings.Translation.C_MixShareButton);

            // With no connection the method returns silently and no chooser is shown, although
            // both intents have already been built.
            if (!HasNetworkConnection()) return;
            sharingIntent.PutExtra(Intent.ExtraSubject,Strings.Translation.C_MixShareButton);
            sharingIntent.PutExtra(Intent.ExtraText, uri.AbsoluteUri);
            StartActivity(chooserIntent);
        }

        private bool HasNetworkConnection()
        {
            return _deviceDetails.NetworkConnectionType != Types.ConnectionType.None;
        }
    }
}
