/*
 * Shows either the normal Content and ContentTemplate or the SecondaryContent and
 * SecondaryContentTemplate in the template part named MainContentPresenter, chosen by
 * UseSecondaryContent. Every registered property shares one change callback that calls Update. The
 * constructor binds this control's own Content and ContentTemplate into the two internal
 * properties, so changes to those also reach Update. Update does nothing until OnApplyTemplate has
 * found the presenter, and OnApplyTemplate calls it once so that values set before the template
 * loaded are applied.
 */
namespace Nokia.Media.MusicClient.UIControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Extends ContentControl with the notion of a 'Secondary' content and a flag to control 
    /// which should be shown.
    /// </summary>
    public class EnhancedContentControl : ContentControl
    {
        /// <summary>
        /// Bound to this control's Content in the constructor; it exists so that a change to
        /// Content also runs OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty InternalContentProperty =
             DependencyProperty.Register(
                 "InternalContent", 
                 typeof(object), 
                 typeof(EnhancedContentControl), 
                 new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Bound to ContentTemplate in the same way, so template changes also trigger Update.
        /// </summary>
        public static readonly DependencyProperty InternalContentTemplateProperty =
             DependencyProperty.Register(
                 "InternalContentTemplate", 
                 typeof(DataTemplate), 
                 typeof(EnhancedContentControl), 
                 new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty SecondaryContentProperty =
            DependencyProperty.Register(
                "SecondaryContent",
                typeof(object),
                typeof(EnhancedContentControl),
                new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty SecondaryContentTemplateProperty =
            DependencyProperty.Register(
                "SecondaryContentTemplate",
                typeof(DataTemplate),
                typeof(EnhancedContentControl),
                new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty UseSecondaryContentProperty =
            DependencyProperty.Register(
                "UseSecondaryContent",
                typeof(bool),
                typeof(EnhancedContentControl),
                new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// Stays null until OnApplyTemplate runs, which makes Update a no-op before then.
        /// </summary>
        private ContentPresenter _contentPresenter;

        public EnhancedContentControl()
        {
            DefaultStyleKey = typeof(EnhancedContentControl);
            SetBinding(InternalContentProperty, new Binding("Content") { Source = this });
            SetBinding(InternalContentTemplateProperty, new Binding("ContentTemplate") { Source = this });
        }

        public object SecondaryContent
        {
            get { return GetValue(SecondaryContentProperty); }
            set { SetValue(SecondaryContentProperty, value); }
        }

        public DataTemplate SecondaryContentTemplate
        {
            get { return GetValue(SecondaryContentTemplateProperty) as DataTemplate; }
            set { SetValue(SecondaryContentTemplateProperty, value); }
        }

        public bool UseSecondaryContent
        {
            get { return (bool)GetValue(UseSecondaryContentProperty); }
            set { SetValue(UseSecondaryContentProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _contentPresenter = (ContentPresenter)GetTemplateChild("MainContentPresenter");
            Update();
        }

        /// <summary>
        /// These properties are registered only with this type as owner, so d is always an
        /// EnhancedContentControl here.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EnhancedContentControl control = d as EnhancedContentControl;
            control.Update();
        }

        private void Update()
        {
            if (_contentPresenter == null)
            {
                return;
            }

            // Template and content are chosen separately: with UseSecondaryContent true and
            // SecondaryContentTemplate null, SecondaryContent is shown with ContentTemplate.
            var newTemplate = UseSecondaryContent && SecondaryContentTemplate != null ?
                SecondaryContentTemplate : ContentTemplate;
            var newContent = UseSecondaryContent ?
                SecondaryContent : Content;

            // Force the content presenter to rebuild its visuals IFF the template has changed
            // so the control generates new visuals to show the new content correctly.
            if (_contentPresenter.ContentTemplate != newTemplate)
            {
                _contentPresenter.ContentTemplate = null;
            }

            // When the template changed, this content is assigned while the presenter's template
            // is null, and the new template is only set after it.
            _contentPresenter.Content = newContent;
            _contentPresenter.ContentTemplate = newTemplate;
        }
    }
}
