/*
 * A phone page whose constructor only loads the page layout defined in XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class ServiceSignInNormal : PhoneApplicationPage
    {
        #region Public Methods

        #region Constructor

        public ServiceSignInNormal(ContainerPage _parent)
        {
            InitializeComponent();
        }
		
        #endregion
		
        #endregion
    }
}
