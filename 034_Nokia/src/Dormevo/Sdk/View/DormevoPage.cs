#region

using System.Globalization;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.ViewModel;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;

#endregion

namespace Nokia.Dormevo.Sdk.View
{
    /// <summary>
    ///     Custom DormevoPage class.
    /// </summary>
    public class DormevoPage : Page
    {
        /// <summary>
        ///     General transformation variables
        ///     Specify transformation for each view.
        /// </summary>
        protected GeneralTransform _gtSnapView;

        protected GeneralTransform _gtFillView;
        protected GeneralTransform _gtPortraitView;
        protected GeneralTransform _gtLandscapeFullView;

        /// <summary>
        ///     Determine whether we are using fullscreen application bar or not to generated
        ///     appropriate UI.
        /// </summary>
        internal NoaUiInternal PageMode { get; set; }

        /// <summary>
        ///     Function which navigate back based on UI.
        /// </summary>
        /// <param name="numberOfUis">
        ///     Number of ui poped from stack so that relevant Ui will be
        ///     called.
        /// </param>
        internal virtual void GoBack(int numberOfUis = 1)
        {
        }

        /// <summary>
        ///     Handles the UI geomentry changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDormevoPageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The data context must be a ViewModelBase; any other type or a null context makes
            // uiModel null and the next call throws.
            var uiModel = DataContext as ViewModelBase;
            uiModel.SetUiProperties(ApplicationView.Value, e.NewSize.Width);
        }

        /// <summary>
        ///     Set's the header title based on the width of the screen. If the screen resolution is not
        ///     enough, the title is changed to "nokia" from "Nokia account"
        /// </summary>
        /// <param name="tbHeader"></param>
        /// <param name="width"></param>
        internal void SetHeaderTitle(TextBlock tbHeader, double width)
        {
            // A 100-unit margin is kept beside the title; the short title is used when less room
            // than that remains. This reads the block's current rendered width, so it depends on
            // the text already shown.
            if (width - 100 < tbHeader.ActualWidth)
            {
                tbHeader.Text = "Nokia";
            }
            else
            {
                tbHeader.Text = StringResourceLoader.GetStringResource("w8_sso_header_nokia_account/Text");
            }
        }

        /// <summary>
        ///     Determine whether the string need to be changed to Nokia from Nokia account based on the
        ///     length of the string
        ///     and effective width available.
        /// </summary>
        /// <param name="headerWidth">Explicit length of Nokia account string.</param>
        /// <param name="width">Effective available width.</param>
        /// <returns></returns>
        internal string SetHeaderTitle(double headerWidth, double width)
        {
            // Same rule as the TextBlock overload, but the caller supplies the full title's width,
            // so no rendered text is needed.
            if (width - 100 < headerWidth)
            {
                return "Nokia";
            }
            else
            {
                return StringResourceLoader.GetStringResource("w8_sso_header_nokia_account/Text");
            }
        }

        /// <summary>
        ///     Determine the adjustment required for the overflow flyouts position based on the
        ///     app display mode.
        /// </summary>
        /// <param name="defaultWidth">Pass the default width as content width.</param>
        /// <returns></returns>
        protected virtual double GetFlyOutWidth(double defaultWidth)
        {
            var popUpWidth = defaultWidth;
            switch (ApplicationView.Value)
            {
                case ApplicationViewState.Snapped:
                    popUpWidth = 278;
                    break;

                case ApplicationViewState.FullScreenPortrait:
                    // A third of the portrait width, about 310; the filled case below gives 430.
                    popUpWidth = 930.0/3;
                    break;

                case ApplicationViewState.Filled:
                    popUpWidth = 1290.0/3;
                    break;

                default:
                    break;
            }
            // The view-state width only ever narrows the popup; it is never wider than the
            // caller's default, and full-screen landscape keeps the default as is.
            popUpWidth = popUpWidth > defaultWidth ? defaultWidth : popUpWidth;

            return popUpWidth;
        }

        /// <summary>
        ///     Determine the key entered by user.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            var textBoxObj = e.OriginalSource as TextBox;
            if (textBoxObj != null && e.Key == VirtualKey.Control)
            {
                // Pressing Ctrl moves the caret to the end of the text with no selection.
                textBoxObj.Select(textBoxObj.Text.Length, 0);
            }

            // The base handler still runs, so the key keeps routing after the caret move.
            base.OnKeyDown(e);
        }

        /// <summary>
        ///     Determine the current culture type
        /// </summary>
        private void RenderCulture()
        {
            // Only the two-letter language code is checked, so every region of a listed language
            // becomes right-to-left.
            string strculture = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            switch (strculture)
            {
                case "ar":
                case "he":
                case "fa":
                case "div":
                case "syr":
                case "ur":
                    FlowDirection = FlowDirection.RightToLeft;
                    break;

                default:
                    // Every other language resets to left-to-right, so the direction never keeps
                    // an earlier value.
                    FlowDirection = FlowDirection.LeftToRight;
                    break;
            }
        }

        /// <summary>
        ///     Positions the popup relative to the control that opens it.
        /// </summary>
        internal void CreatePopup(Grid HeaderGrid, Grid ContentGrid, ViewContainer parent, Popup popup, UIElement control)
        {
            // All three positions are taken relative to the same root visual so their coordinates
            // can be compared and used as popup offsets.
            GeneralTransform mainPanelTransform = HeaderGrid.TransformToVisual(parent.RootVisual);
            Point mainGridScreenPosition = mainPanelTransform.TransformPoint(new Point(0, 0));

            GeneralTransform contentPanelTransform = ContentGrid.TransformToVisual(parent.RootVisual);
            Point contentGridScreenPosition = contentPanelTransform.TransformPoint(new Point(0, 0));

            GeneralTransform popupTransform = control.TransformToVisual(parent.RootVisual);
            Point popupTransformScreenPosition = popupTransform.TransformPoint(new Point(0, 0));

            double popUpAdjustWidth = 0;
            if (FlowDirection == FlowDirection.RightToLeft)
            {
                // In right-to-left layout the popup extends leftward from the control's X, so
                // overflow means X minus the popup width falls below zero.
                if (popupTransformScreenPosition.X - ((PopUpUi) popup.Child).PopupWidth < 0)
                {
                    // Shift right by the overflow past the left edge plus a 21-unit margin; e.g. a
                    // 300-wide popup at X = 100 gives 300 - 100 + 21 = 221, so the offset becomes
                    // 321.
                    popUpAdjustWidth = ((PopUpUi) popup.Child).PopupWidth - popupTransformScreenPosition.X + 21;
                }
                popup.HorizontalOffset = popupTransformScreenPosition.X + popUpAdjustWidth;
            }
            else
            {
                // Overflow is measured against the content grid's width even though X is in
                // root-visual coordinates, so this assumes the content grid starts near the root's
                // left edge.
                if (popupTransformScreenPosition.X + ((PopUpUi) popup.Child).PopupWidth > ContentGrid.ActualWidth)
                {
                    // Pull back left by the overflow plus a 21-unit margin; e.g. X = 900, width
                    // 300, content width 1000 gives 900 + 300 - 1000 + 21 = 221, so the offset
                    // becomes 679.
                    popUpAdjustWidth = popupTransformScreenPosition.X + ((PopUpUi) popup.Child).PopupWidth -
                                       ContentGrid.ActualWidth + 21;
                }
                popup.HorizontalOffset = popupTransformScreenPosition.X - popUpAdjustWidth;
            }

            // Space between the bottom of the header and the top of the opening control, in
            // root-visual coordinates.
            double popupyOffset = popupTransformScreenPosition.Y -
                                  (mainGridScreenPosition.Y + HeaderGrid.ActualHeight);

            // Place the popup above the control only when the popup plus a 21-unit gap fits in
            // that space; otherwise it sits 21 units below the header.
            if (popupyOffset > (((PopUpUi) popup.Child).PopupHeight + 21))
            {
                popup.VerticalOffset = popupTransformScreenPosition.Y - (((PopUpUi) popup.Child).PopupHeight + 21);
            }
            else
            {
                popup.VerticalOffset = mainGridScreenPosition.Y + HeaderGrid.ActualHeight + 21;
            }
        }
    }
}
