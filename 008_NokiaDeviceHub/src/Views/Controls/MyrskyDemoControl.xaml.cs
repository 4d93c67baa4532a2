/*
 * Drives a demo panel with two toggles that exclude each other, a low-battery demo and an
 * application-notification (double-blink) demo, and mirrors them onto an INotificationDevice. The
 * control's button handlers flip the model's flags. Each flag setter writes its own device
 * property and IsDemoActive, switches the other flag off and raises a change for its Start/Stop
 * image. The model listens to the current device and clears both flags when the device reports
 * IsDemoActive as false. Until Device is assigned through the control, the flags change only the
 * images.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Views.Utils;
using Nokia.DeviceHub.Wrappers;

namespace Nokia.DeviceHub.Views.Controls
{
    /// <summary>
    /// ViewModel of MyrskyDemoControl. Forwards the demo states to the notification device
    /// and resets them when the device ends the demo.
    /// </summary>
    public class MyrskyDemoModel : DHObject
    {
        /// <summary>
        /// This imge corresponds to Start button
        /// </summary>
        private static readonly ImageSource START_IMAGE =
            new BitmapImage(new Uri("/Assets/Icons/start.png", UriKind.Relative));

        /// <summary>
        /// This image correspondss to Stop button
        /// </summary>
        private static readonly ImageSource STOP_IMAGE =
            new BitmapImage(new Uri("/Assets/Icons/stop.png", UriKind.Relative));


        /// <summary>
        /// Backs IsBatteryLow; true while the low-battery demo runs, which also selects STOP_IMAGE
        /// for BatteryControlImage.
        /// </summary>
        private bool isBatteryLow;
        private bool isDoubleBlinking;
        /// <summary>
        /// Set only while one flag setter switches the other flag off, so the nested setter leaves
        /// Device.IsDemoActive alone. Example: with IsDoubleBlinking true, setting IsBatteryLow
        /// true first writes IsDemoActive = true. Without this guard, the nested IsDoubleBlinking =
        /// false would then write IsDemoActive = false and end the demo just started.
        /// </summary>
        private bool suppressDemoUpdate = false;
        /// <summary>
        /// The current device; the Device setter keeps its PropertyChanged subscribed to
        /// OnPropertyChanged.
        /// </summary>
        private INotificationDevice device;

        /// <summary>
        /// Both images are derived from the flags, so the flag setters raise their change
        /// notifications by hand.
        /// </summary>
        public ImageSource BatteryControlImage { get { return IsBatteryLow ? STOP_IMAGE : START_IMAGE; } }
        public ImageSource AppControlImage { get { return IsDoubleBlinking ? STOP_IMAGE : START_IMAGE; } }

        public bool IsBatteryLow
        {
            get { return isBatteryLow; }

            set
            {

                // Everything below runs only when SetProperty reports a changed value, so
                // assigning the current value again sends nothing to the device.
                if (SetProperty(ref isBatteryLow, value))
                {    
                    if(Device != null)
                    {
                        Device.IsBatteryLowActive = value;

                        // Skipped while the other setter is switching this flag off; see
                        // suppressDemoUpdate.
                        if(!suppressDemoUpdate)
                        {
                            Device.IsDemoActive = value;
                        }
                    }


                    // Turning this demo on turns the application demo off; turning it off leaves
                    // the other flag as it is.
                    if(value)
                    {
                        suppressDemoUpdate = true;
                        // The finally clears the guard even if the nested setter throws, so later
                        // toggles still update IsDemoActive.
                        try
                        {
                            IsDoubleBlinking = false;
                        }
                        finally
                        {
                            suppressDemoUpdate = false;
                        }

                    }

                    NotifyPropertyChanged(() => BatteryControlImage);
                }
            }
        }

        public bool IsDoubleBlinking
        {
            get { return isDoubleBlinking; }
            set
            {

                if (SetProperty(ref isDoubleBlinking, value))
                {
                    if (Device != null)
                    {
                        Device.IsApplicationNotificationActive = value;

                        if(!suppressDemoUpdate)
                        {
                            Device.IsDemoActive = value;
                        }

                    }


                    // Same rule as IsBatteryLow, mirrored: starting the application demo stops the
                    // battery demo without touching IsDemoActive.
                    if(value)
                    {
                        suppressDemoUpdate = true;
                        try
                        {
                            IsBatteryLow = false;
                        }
                        finally
                        {
                            suppressDemoUpdate = false;
                        }
                    }
                    NotifyPropertyChanged(() => AppControlImage);
                }
            }
        }

        public INotificationDevice Device
        {
            get
            {
                return device;
            }
            set
            {
                // Moves the subscription from the old device to the new one, so only the current
                // device can reset the flags; assigning the same instance again does nothing.
                if (device != value)
                {
                    if (device != null)
                    {
                        device.PropertyChanged -= OnPropertyChanged;
                    }
                    device = value;
                    if (device != null)
                    {
                        device.PropertyChanged += OnPropertyChanged;
                    }
                }
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the device ends the demo itself, both flags return to false so the buttons show
            // Start again; the setters then write false back to the device.
            if (e.PropertyName == "IsDemoActive" && !Device.IsDemoActive)
            {
                IsBatteryLow = false;
                IsDoubleBlinking = false;
            }
        }
    }
  
    public partial class MyrskyDemoControl
    {
        public Models.INotificationDevice Device
        {
            // Relies on DataContext still being the MyrskyDemoModel created in the constructor.
            get { return (DataContext as MyrskyDemoModel).Device; }
                
            set { (DataContext as MyrskyDemoModel).Device = value; }
        }
        
        
        public MyrskyDemoControl()
        {
            InitializeComponent();
              
            DataContext = new MyrskyDemoModel();  
        }

        /// <summary>
        /// Start/Stop button handler; the model's setter decides what reaches the device.
        /// </summary>
        void ToggleBatteryControlState(object sender, RoutedEventArgs e)
        {
            var model = (DataContext as MyrskyDemoModel);
            model.IsBatteryLow = !model.IsBatteryLow;
        }

        void ToggleAppControlState(object sender, RoutedEventArgs e)
        {
            var model = (DataContext as MyrskyDemoModel);
            model.IsDoubleBlinking = !model.IsDoubleBlinking;
        }

        private void Control_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
