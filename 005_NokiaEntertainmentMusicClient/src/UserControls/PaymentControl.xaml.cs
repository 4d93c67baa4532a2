namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Nokia.Entertainment.Music.Client.DependencyInjection;

    /// <summary>
    /// Control which can be used to manipulate the payment/purchase process.
    /// </summary>
    internal sealed partial class PaymentControl
    {
        /// <summary>
        /// Initialises a new instance of the PaymentControl class.
        /// </summary>
        public PaymentControl()
        {
            this.InitializeComponent();
            // The view model is taken from the kernel here, so bindings in this control resolve
            // against it; the lifecycle overrides stay empty because nothing needs attaching.
            this.DataContext = Kernel_PaymentViewModel.Get();
        }

        /// <summary>
        /// See MusicUserControl.
        /// </summary>
        protected override void AttachEventHandlers()
        {
        }

        /// <summary>
        /// See MusicUserControl.
        /// </summary>
        protected override void RemoveEventHandlers()
        {
        }

        /// <summary>
        /// See MusicUserControl.
        /// </summary>
        protected override void LoadedControl()
        {
        }
    }
}
