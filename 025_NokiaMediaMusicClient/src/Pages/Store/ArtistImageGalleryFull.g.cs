namespace Nokia.Media.MusicClient.Pages.Store {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// ArtistImageGalleryFull
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class ArtistImageGalleryFull : Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryFullCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryFullCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot GalleryPivot;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/ArtistImageGalleryFull.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryFullCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.GalleryPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("GalleryPivot")));
        }
    }
}
