using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Nokia.Utilities.UI.Behaviors
{
    /// <summary>
    /// Gives a page an application bar from XAML: the buttons and menu items declared on the
    /// behaviour, and a visibility the page (or a binding) can switch.
    /// </summary>
    public class ApplicationBarBehavior : Behavior<PhoneApplicationPage>
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(ApplicationBarBehavior), new PropertyMetadata(true, OnIsVisibleChanged));

        public ApplicationBarBehavior()
        {
            Buttons = new Collection<IApplicationBarIconButton>();
            MenuItems = new Collection<IApplicationBarMenuItem>();
        }

        public Collection<IApplicationBarIconButton> Buttons { get; private set; }

        public Collection<IApplicationBarMenuItem> MenuItems { get; private set; }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            var bar = new ApplicationBar { IsVisible = IsVisible };
            foreach (var button in Buttons)
            {
                bar.Buttons.Add(button);
            }

            foreach (var item in MenuItems)
            {
                bar.MenuItems.Add(item);
            }

            AssociatedObject.ApplicationBar = bar;
        }

        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (ApplicationBarBehavior)d;
            if (behavior.AssociatedObject != null && behavior.AssociatedObject.ApplicationBar != null)
            {
                behavior.AssociatedObject.ApplicationBar.IsVisible = (bool)e.NewValue;
            }
        }
    }
}
