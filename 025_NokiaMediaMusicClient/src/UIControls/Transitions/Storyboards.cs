namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    /// <summary>
    /// The page transition storyboards, as XAML the animators load (each animator gets its own storyboard).
    /// </summary>
    public static class Storyboards
    {
        private const string Namespaces =
            "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"";

        /// <summary>Content slides up into place while fading in.</summary>
        public const string SlideUpFadeInStoryboard =
            "<Storyboard " + Namespaces + ">" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.RenderTransform).(CompositeTransform.TranslateY)\" From=\"150\" To=\"0\" Duration=\"0:0:0.35\" />" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.Opacity)\" From=\"0\" To=\"1\" Duration=\"0:0:0.35\" />" +
            "</Storyboard>";

        /// <summary>Content slides down out of view while fading out.</summary>
        public const string SlideDownFadeOutStoryboard =
            "<Storyboard " + Namespaces + ">" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.RenderTransform).(CompositeTransform.TranslateY)\" From=\"0\" To=\"150\" Duration=\"0:0:0.25\" />" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.Opacity)\" From=\"1\" To=\"0\" Duration=\"0:0:0.25\" />" +
            "</Storyboard>";

        /// <summary>A page turns in (forward or back): it ends fully shown.</summary>
        public const string TurnstileInStoryboard =
            "<Storyboard " + Namespaces + ">" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.Opacity)\" From=\"0\" To=\"1\" Duration=\"0:0:0.35\" />" +
            "</Storyboard>";

        /// <summary>A page turns out (forward or back): it ends hidden.</summary>
        public const string TurnstileOutStoryboard =
            "<Storyboard " + Namespaces + ">" +
            "<DoubleAnimation Storyboard.TargetProperty=\"(UIElement.Opacity)\" From=\"1\" To=\"0\" Duration=\"0:0:0.25\" />" +
            "</Storyboard>";
    }
}
