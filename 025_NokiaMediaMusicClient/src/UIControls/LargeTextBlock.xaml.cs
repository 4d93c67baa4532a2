/*
 * A user control that shows a string as a vertical stack of wrapped TextBlocks, one per line.
 * Setting Text triggers OnTextPropertyChanged, which calls ParseText to clear the StackPanel and
 * rebuild it. ItemMargin and ChildStyle are read only during that rebuild, so changing them later
 * does not alter children that already exist.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace Nokia.Media.MusicClient.UIControls
{
    public partial class LargeTextBlock : UserControl
    {
        /// <summary>
        /// ChildStyle dependency property
        /// </summary>
        public static readonly DependencyProperty ChildStyleProperty =
            DependencyProperty.Register(
                                        "ChildStyle",
                                        typeof(Style),
                                        typeof(LargeTextBlock), null);

        /// <summary>
        /// Text dependency property
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                                        "Text",
                                        typeof(string),
                                        typeof(LargeTextBlock),
                                        new PropertyMetadata("LargeTextBlock", OnTextPropertyChanged));

        public LargeTextBlock()
        {
            // This creates the StackPanel named in the XAML, which ParseText needs. The default
            // Text value does not raise the change callback, so the panel stays empty until Text
            // is set.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the child style.
        /// </summary>
        public Style ChildStyle
        {
            get
            {
                return (Style)this.GetValue(ChildStyleProperty);
            }
            set
            {
                this.SetValue(ChildStyleProperty, value);
            }
        }
          
        /// <summary>
        /// Gets or sets the item margin.
        /// </summary>
        public Thickness ItemMargin
        {
            // This is a plain property rather than a dependency property, so it cannot be a
            // binding target and setting it does not rebuild the lines.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Called when the text property changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast always holds because the property is registered on LargeTextBlock.
            LargeTextBlock largeTextBlock = (LargeTextBlock)d;
            string text = (string)e.NewValue;
            largeTextBlock.ParseText(text);
        }

        /// <summary>
        /// Parses the text.
        /// </summary>
        /// <param name="value">The value.</param>
        private void ParseText(string value)
        {
            // Clearing first means a null Text leaves the control empty.
            this.StackPanel.Children.Clear();

            if (value == null)
            {
                return;
            }

            // The "\n\n" collapse runs before line endings are normalized. "a\n\nb" becomes two
            // lines. "a\r\n\r\nb" becomes "a\n\nb", which gives three lines with a blank middle.
            value = value.Replace("\n\n", "\n").Replace("\r\n", "\n").Replace("\r", "\n");
            // A trailing newline yields a final empty element, which becomes a blank row.
            string[] lines = Regex.Split(value, "\n");
            
            foreach (string line in lines)
            {
                TextBlock textBlock = new TextBlock
                {
                    Text = string.IsNullOrEmpty(line) ? " " : line,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = this.ItemMargin
                };

                // Local values for TextWrapping and Margin outrank the style's setters, so the
                // style cannot override them.
                if (this.ChildStyle != null)
                {
                    textBlock.Style = this.ChildStyle;
                }

                this.StackPanel.Children.Add(textBlock);
            }
        }
    }
}
