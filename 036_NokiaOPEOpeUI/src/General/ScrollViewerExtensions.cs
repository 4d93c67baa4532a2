/*
 * Scrolls a ScrollViewer vertically so an element's top edge lines up with the top of the
 * viewport, clamped to the scrollable range.
 */
namespace Nokia.OPE.OpeUI.General
{
    using System.Windows;
    using System.Windows.Controls;

    public static class ScrollViewerExtensions
    {
       public static void EnsureVisible(this ScrollViewer scroller, UIElement uiElem)
       {
           // Layout is updated first so extent, viewport and positions reflect current content.
           scroller.UpdateLayout();

            var maxheight = scroller.ExtentHeight - scroller.ViewportHeight;

            // The transform gives the scroller's origin in the element's coordinates, which is the
            // negated distance from the viewport top to the element. With offset 100 and the
            // element 50 below the top, this gives -50, so scrollTo is 150.
            var scrollTo = scroller.VerticalOffset - scroller.TransformToVisual(uiElem).Transform(new Point(0, 0)).Y;
            // Clamped to 0 through ExtentHeight minus ViewportHeight so the offset stays in range.
            if (scrollTo > maxheight)
            {
                scrollTo = maxheight;
            }
            else if (scrollTo < 0)
            {
                scrollTo = 0;
            }

            scroller.ScrollToVerticalOffset(scrollTo);
            scroller.UpdateLayout();
       }
    }
}
