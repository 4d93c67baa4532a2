/*
 * Runs a three-step first-time-use walkthrough whose current step is held in ftuState. The Next
 * and Previous buttons and the phone's back key move one step at a time, and each move starts a
 * storyboard, updates the state, then calls UpdateButtons. UpdateButtons sets the step text in
 * Description, which the page binds to itself through its DataContext, and shows or hides the
 * Previous button. Pressing Next on the third step opens the location page and leaves the state at
 * ThirdPage, so OnNavigatedTo can replay that step's animation when the page is shown again.
 */
namespace Nokia.DeviceHub.Views
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Navigation;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Utils;
    
    /// <summary>
    /// First Time Use page
    /// </summary>
    public partial class FTUPage : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// FTU page states
        /// </summary>
        public enum FTUState
        {
            /// <summary>
            /// FirstPage is the enum's default value, so a freshly constructed page starts on the
            /// first step without explicit initialisation.
            /// </summary>
            FirstPage,
            SecondPage,
            ThirdPage
        }
        
        private string description;
        
        /// <summary>
        /// Only Loaded, the button handlers and the back-key handler read or change this, always
        /// together with starting one of the FTU storyboards.
        /// </summary>
        private FTUPage.FTUState ftuState;
        
        private PropertyChangedEventHandler propertyChanged;
        
        /// <summary>
        /// Constructs new instance of the First Time Use page
        /// </summary>
        public FTUPage()
        {
            this.InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
            // The page is its own binding source, so XAML bindings to Description refresh whenever
            // the setter raises PropertyChanged.
            this.DataContext = this;
            
            this.Loaded += new RoutedEventHandler(this.FTUPage_Loaded);
        }
        
        /// <summary>
        /// PropertyChanged controller
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    original = current;
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the one read into original; if another thread changed it meanwhile, current
                    // differs and the loop retries with the newer value.
                    current = Interlocked.CompareExchange(ref this.propertyChanged, original + value, original);
                }
                while (current != original);
            }
            remove
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    original = current;
                    // Same retry loop as add, writing the delegate with value removed only if no
                    // other thread swapped the field since it was read.
                    current = Interlocked.CompareExchange(ref this.propertyChanged,
                                                                               original - value,
                                                                               original);
                }
                while (current != original);
            }
        }
        
        /// <summary>
        /// Gets or sets the description of the page
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
            
            set
            {
                // Assigning an equal string raises no notification, so calling UpdateButtons again
                // for the same step causes no rebinding.
                if (this.description != value)
                {
                    this.description = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Called when the page was loaded
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        public void FTUPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The intro animation and first-step text are applied only while on the first step; a
            // page already on a later step keeps its current text and animations.
            if (this.ftuState == FTUPage.FTUState.FirstPage)
            {
                this.FTU1.Begin();
                this.UpdateButtons();
            }
        }
        
        /// <summary>
        /// Handles the phone's back key.
        /// </summary>
        /// <param name="e">Event context</param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            base.OnBackKeyPress(e);

            // Back steps from 3 to 2 or from 2 to 1 and sets Cancel so the page stays open; on the
            // first step Cancel is left false and the default back navigation proceeds.
            if (this.ftuState == FTUPage.FTUState.ThirdPage)
            {
                this.FTU2_prev.Begin();
                this.ftuState = FTUPage.FTUState.SecondPage;
                this.UpdateButtons();
                e.Cancel = true;
            }
            else if (this.ftuState == FTUPage.FTUState.SecondPage)
            {
                this.FTU1_prev.Begin();
                this.ftuState = FTUPage.FTUState.FirstPage;
                this.UpdateButtons();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the navigation to event for the page
        /// </summary>
        /// <param name="e">Event context</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // If the page is shown again while already on the third step, for example after
            // returning from the location page, FTU3_prev is started; other steps start no
            // animation here.
            if (this.ftuState == FTUPage.FTUState.ThirdPage)
            {
                this.FTU3_prev.Begin();
            }
        }
        
        /// <summary>
        /// Notifies a property change
        /// </summary>
        /// <param name="property">Name of the changed property</param>
        protected void NotifyPropertyChanged([CallerMemberName] string property = "")
        {
            // Handlers are attached only through the custom add and remove accessors, so a null
            // field means no subscribers and nothing is raised.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        
        /// <summary>
        /// Called when the previous button is clicked
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void PreviousButtonClick(object sender, RoutedEventArgs e)
        {
            // Same transitions as the back key, but with no event to cancel; on the first step
            // nothing happens, and the Previous button is collapsed there anyway.
            if (this.ftuState == FTUPage.FTUState.ThirdPage)
            {
                this.FTU2_prev.Begin();
                this.ftuState = FTUPage.FTUState.SecondPage;
                this.UpdateButtons();
            }
            else if (this.ftuState == FTUPage.FTUState.SecondPage)
            {
                this.FTU1_prev.Begin();
                this.ftuState = FTUPage.FTUState.FirstPage;
                this.UpdateButtons();
            }
        }
        
        /// <summary>
        /// Called when the next button is clicked
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            // On the third step Next does not change ftuState; it navigates away, so the
            // walkthrough is still on step three if the user comes back.
            if (this.ftuState == FTUPage.FTUState.ThirdPage)
            {
                this.NavigationService.Navigate(new Uri("/Views/FueLocationPage.xaml", UriKind.Relative));
            }
            else if (this.ftuState == FTUPage.FTUState.FirstPage)
            {
                this.FTU2.Begin();
                this.ftuState = FTUPage.FTUState.SecondPage;
                this.UpdateButtons();
            }
            else if (this.ftuState == FTUPage.FTUState.SecondPage)
            {
                this.FTU3.Begin();
                this.ftuState = FTUPage.FTUState.ThirdPage;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Updates the buttons based on the current state of the page
        /// </summary>
        private void UpdateButtons()
        {
            // The final else covers ThirdPage; only the first step hides Previous, and Next stays
            // visible on every step because on the last one it leads to the location page.
            if (this.ftuState == FTUPage.FTUState.FirstPage)
            {
                // Each step shows its own localised text from AppResources, for example SecondPage
                // shows the apps text.
                this.Description = AppResources.NLNokiaDeviceHubFirstTimeUseDevicesText;
                this.previousButton.Visibility = Visibility.Collapsed;
                this.nextButton.Visibility = Visibility.Visible;
            }
            else if (this.ftuState == FTUPage.FTUState.SecondPage)
            {
                this.Description = AppResources.NLNokiaDeviceHubFirstTimeUseAppsText;
                this.previousButton.Visibility = Visibility.Visible;
                this.nextButton.Visibility = Visibility.Visible;
            }
            else 
            {
                this.Description = AppResources.NLNokiaDeviceHubFirstTimeUsePlaceText;
                this.previousButton.Visibility = Visibility.Visible;
                this.nextButton.Visibility = Visibility.Visible;
            }
        }
    }
}
