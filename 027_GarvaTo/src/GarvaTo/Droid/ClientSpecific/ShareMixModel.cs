/*
 * Shares a mix link through Android's chooser as plain text, and raises ShareComplete when the
 * chooser activity returns a result.
 */
using System;
using Android.Content;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Droid.Views;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Sharing;
using GarvaTo.Strings;
using Nokia.Music.Types;

namespace GarvaTo.Droid.ClientSpecific
{
    public class ShareMixModel : MvxAndroidTask, IShareMix
    {
        /// <summary>
        /// Passed along with the chooser intent; ProcessMvxIntentResult does not compare it against
        /// anything.
        /// </summary>
        private const int ShareUrlIntentRequestCode = 100;
        private readonly IDeviceDetails _deviceDetails;

        public event Action ShareComplete;

        public ShareMixModel(IDeviceDetails deviceDetails)
        {
            _deviceDetails = deviceDetails;
        }

        public void ShareUrl(Uri uri, string mixName)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            var chooserIntent = Intent.CreateChooser(intent, Translation.C_MixShareButton);

            // With no network, nothing is started and ShareComplete is not raised.
            if (HasNetworkConnection())
            {
                intent.PutExtra(Intent.ExtraSubject, Translation.C_MixShareButton);
                // C_MixShareBody is formatted with the mix name first and the link's absolute URI
                // second.
                intent.PutExtra(Intent.ExtraText, string.Format(Translation.C_MixShareBody, mixName, uri.AbsoluteUri));

                StartActivityForResult(ShareUrlIntentRequestCode, chooserIntent);
            }
        }

        private bool HasNetworkConnection()
        {
            return _deviceDetails.NetworkConnectionType != ConnectionType.NoNetwork;
        }

        private void OnMixShared()
        {
            var handler = ShareComplete;

            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// The result code is not inspected, so a cancelled share raises ShareComplete too.
        /// </summary>
        protected override void ProcessMvxIntentResult(MvxIntentResultEventArgs result)
        {
            OnMixShared();
        }
    }
}
