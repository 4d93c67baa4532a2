namespace Nokia.Utilities.UI.Localisation
{
    using System.Globalization;
    using System.Windows;

    /// <summary>
    /// The text flow direction of the UI culture: right to left for languages written that way (e.g. Arabic,
    /// Hebrew, Persian, Urdu), left to right otherwise.
    /// </summary>
    public class FlowDirectionHelper
    {
        public FlowDirectionHelper()
            : this(CultureInfo.CurrentUICulture)
        {
        }

        public FlowDirectionHelper(CultureInfo culture)
        {
            this.FlowDirection = culture != null && culture.TextInfo.IsRightToLeft
                ? FlowDirection.RightToLeft
                : FlowDirection.LeftToRight;
        }

        public FlowDirection FlowDirection { get; private set; }
    }
}
