/*
 * Defines the details page's application bar: one pin-to-Start icon button plus rename, remove and
 * help menu items, built in the constructor through the base class. Each item is created on its
 * first property read and cached in its field, so later reads return the same instance that the
 * page attaches handlers to.
 */
using System;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.L10n.Resx;

namespace Nokia.DeviceHub.WirelessChargingPlate.ApplicationBar
{
    public class DetailsPageApplicationBar : PageApplicationBar
    {
        /// <summary>
        /// Each Action is captured when its item is created, which happens during construction.
        /// Assigning these fields afterwards does not change what the items invoke.
        /// </summary>
        public Action RenameClicked;
        public Action RemoveClicked;
        public Action HelpClicked;
        public Action PinToStartClicked;

        private ApplicationBarMenuItem _renameItem;
        private ApplicationBarMenuItem _removeItem;
        private ApplicationBarMenuItem _helpItem;
        private ApplicationBarIconButton _pinToStartButton;

        public DetailsPageApplicationBar(PhoneApplicationPage page) : base(page)
        {
            UpdateApplicationBar();
        }

        private void UpdateApplicationBar()
        {
            // Reading the properties here creates and caches every item before the bar is attached
            // to the page.
            CreateApplicationBar(new[] { PinToStartButton }, new[] { RenameMenuItem, RemoveMenuItem, HelpMenuItem });
        }

        internal ApplicationBarMenuItem RenameMenuItem
        {
            get
            {
                return GetOrCreateMenuItem(
                    ref _renameItem,
                    AppResources.NLNokiaDeviceHubRenameAppBarText,
                    RenameClicked);
            }
        }

        internal ApplicationBarMenuItem HelpMenuItem
        {
            get
            {
                return GetOrCreateMenuItem(
                    ref _helpItem,
                    AppResources.NLNokiaDeviceHubHelpAppBarText,
                    HelpClicked);
            }
        }

        internal ApplicationBarMenuItem RemoveMenuItem
        {
            get
            {
                return GetOrCreateMenuItem(
                    ref _removeItem,
                    AppResources.NLNokiaDeviceHubRemovePopupText,
                    RemoveClicked);
            }
        }

        internal ApplicationBarIconButton PinToStartButton
        {
            get
            {
                return GetOrCreateButton(
                    ref _pinToStartButton,
                    "Assets/Icons/appbar.pinto.start.png",
                    AppResources.NLNokiaDeviceHubPinAppBarButtonText,
                    PinToStartClicked);
            }
        }
    }
}
