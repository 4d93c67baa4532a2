/*
 * Shows or hides the purchase bar by running storyboards instead of setting visibility directly.
 * Setting IsContentVisible fires the change callback, which starts ShowAnim for true or HideAnim
 * for false; both storyboards come from the XAML.
 */
namespace Nokia.Media.MusicClient.UIControls
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ProductViewPurchaseBar : UserControl
    {
        /// <summary>
        /// The bool default is false and no animation runs at start; the callback fires only on a
        /// real change, so setting false first does nothing.
        /// </summary>
        public static readonly DependencyProperty IsContentVisibleProperty
                                          = DependencyProperty.Register(
                                                "IsContentVisible",
                                                typeof(bool),
                                                typeof(ProductViewPurchaseBar),
                                                new PropertyMetadata(IsContentVisibleChanged));

        public ProductViewPurchaseBar()
        {
            this.InitializeComponent();
        }

        public bool IsContentVisible
        {
            get
            {
                return (bool)GetValue(IsContentVisibleProperty);
            }
            set
            {
                SetValue(IsContentVisibleProperty, value);
            }
        }

        private static void IsContentVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as ProductViewPurchaseBar).SetVisualState((bool)e.NewValue);
        }

        /// <summary>
        /// One storyboard starts per change: for example, setting true then false runs ShowAnim and
        /// then HideAnim.
        /// </summary>
        private void SetVisualState(bool isVisible)
        {
            if (isVisible)
            {
                ShowAnim.Begin();
            }
            else
            {
                HideAnim.Begin();
            }
        }
    }
}
