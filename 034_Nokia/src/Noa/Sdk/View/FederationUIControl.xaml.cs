using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Core;
using Microsoft.Phone.Controls;
using Nokia.Dormevo.Sdk.ViewModel;


namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// This class implements the UI application's federation screen.
    /// </summary>
    internal partial class FederationUiControl : UserControl, INavigation
    {
        /// <summary>
        /// Reference to parent container page
        /// </summary>
        private readonly ContainerPage _parent;
        /// <summary>
        /// Field to hold federation view data
        /// </summary>
        private readonly FederationUIViewModel _viewModel;
        /// <summary>
        /// Flag for controlling auto-refresh
        /// </summary>
        private bool _autoRefresh;
        /// <summary>
        /// Field to hold the instance of the wrap panel in the list
        /// </summary>
        private WrapPanel _wrapPanelInstance;
        
        /// <summary>        
        /// Event handlers which are used to communicate Data UI errors etc
        /// </summary>
        internal event NoaGenericResponseHandler UnhandledError;

        /// <summary>
        /// Retry federation provisioning download
        /// </summary>
        internal void RetryProvisioningDownload()
        {
            _viewModel.RetreiveIdpProvisioningData();
        }

        /// <summary>
        /// Set auto refresh flag
        /// </summary>
        internal bool IsAutoRefreshEnabled { set { _autoRefresh = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FederationUiControl" /> class.
        /// </summary>
        /// <param name="parent">Parent component for providing references</param>
        internal FederationUiControl(ContainerPage parent)
        {
            // Auto-refresh starts on, so HandleUiReloaded re-downloads the provider list until the
            // host turns it off through IsAutoRefreshEnabled.
            _autoRefresh = true;
            InitializeComponent();
            _parent = parent;
            var data = this._parent.DataContext as MasterViewModel;
            // The rest of this class uses _viewModel without a null check, so the parent's
            // DataContext must be a MasterViewModel.
            if (data != null)
            {
                _viewModel = data.FederationScreenInfo;
                DataContext = _viewModel;
            }

            // Load idp providers list
            list.ItemsSource = _viewModel.Providers;

            // Handle unkonwn error in retrieving federation data
            _viewModel.UnknownErrorInProvisioningData += error =>
            {
                // If no host has subscribed, the error is dropped.
                if (UnhandledError != null)
                {
                    UnhandledError(error);
                }
            };

            // Request for idp provisioning data
            _viewModel.RetreiveIdpProvisioningData();
        }

        /// <summary>
        /// Find the service instance from passed UI element to be traversed
        /// </summary>
        /// <typeparam name="T">Type representing the instance to be searched</typeparam>
        /// <param name="parent">UI element to be searched</param>
        /// <returns>Requested instance or null</returns>
        private static T GetVisualChild<T>(DependencyObject parent) where T : UIElement
        {
            T elementExpected = null;
            // An element with no children yields null.
            int childCount = VisualTreeHelper.GetChildrenCount(parent);

            // Depth-first search: the first match in child order wins, and an earlier child's
            // descendants are searched before its later siblings.
            for (int i = 0; i < childCount; i++)
            {
                // Get the child at the current position
                UIElement child = (UIElement)VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    elementExpected = child as T;
                }
                else
                {
                    elementExpected = GetVisualChild<T>(child);
                }

                // Stop at the first match so a later sibling can't overwrite it.
                if (elementExpected != null)
                {
                    break;
                }
            }

            return elementExpected;
        }

        /// <summary>
        /// Event handler for the content panel load
        /// </summary>
        /// <param name="sender">contentPanel is the sender object</param>
        /// <param name="e">doesnt require initalization</param>
        private void OnContentPanelLoaded(object sender, RoutedEventArgs e)
        {
            // The template's panels exist only once the content has loaded, and the guard keeps
            // repeated Loaded events from walking the tree again.
            if (_wrapPanelInstance == null)
            {
                ItemsPresenter list = GetVisualChild<ItemsPresenter>(this.list);
                _wrapPanelInstance = GetVisualChild<WrapPanel>(list);
            }
        }

        /// <summary>
        /// Process idp selection acccording to the item selection through list
        /// </summary>
        /// <param name="sender">list view is the sender object</param>
        /// <param name="e">doesn't require initialization</param>
        private void OnIdpSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Nothing to do when the selection has been cleared.
            if (list.SelectedItems.Count == 0)
            {
                return;
            }
            // The selected index is passed on before navigating, so the next view sees the chosen
            // partner.
            _viewModel.UpdatedSelectedIdpPartner(list.SelectedIndex);
            // To find out if selected service provider is Facebook
            if ((list.SelectedItems[0] as IdentityProviderInfo).Id == "facebook")
            {
                // The id is compared exactly and case-sensitively, so only "facebook" takes the
                // social-network sign-in; every other provider uses the web flow.
                NacLogger.Log("use_sgnfb", null);
                _parent.UpdateView(NoaUiInternal.IdpSignInNormal);
            }
            else  // Other IDP services
            {
                var idpPartner = new Dictionary<string, string>();
                // The partner's display name is logged, not its id.
                idpPartner.Add("use_sgnnfb_partner",
                               (list.SelectedItems[0] as IdentityProviderInfo).Name);

                NacLogger.Log("use_sgnnfb", idpPartner);
                _parent.UpdateView(NoaUiInternal.WebFlow);
            }
        }

        /// <summary>
        /// Reload whole component and all its custom UI elements
        /// </summary>
        public void HandleUiReloaded()
        {
            // Re-fetch dynamic data
            if (_autoRefresh)
            {
                // With auto-refresh off, a reload keeps the list already loaded.
                _viewModel.RetreiveIdpProvisioningData();
            }
        }

        public bool HandleGoBack()
        {
            // Back is always present so no need to override to true
            return false;
        }
    }
}
