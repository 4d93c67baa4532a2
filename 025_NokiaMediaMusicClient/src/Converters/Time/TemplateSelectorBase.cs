namespace Nokia.Media.MusicClient.Converters.Time
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Picks ContentTemplate whenever Content changes; subclasses override SelectTemplate to choose
    /// it.
    /// </summary>
    public abstract class TemplateSelectorBase : ContentControl
    {
        /// <summary>
        /// Selects a ContentTemplate, based on the action in SelectTemplateImplementation.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="container">Container.</param>
        /// <returns>Data template.</returns>
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // With no override the template is cleared, so content shows with the default
            // presentation.
            return null;
        }
        
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Runs after the base handler so the new template applies to the content just set.
            base.ContentTemplate = SelectTemplate(newContent, this);
        }
    }
}
