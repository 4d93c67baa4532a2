// Stand-in for Silverlight's System.Windows.FrameworkElement: DataContext inheritance, names, resources, styles, Loaded/Unloaded,
// bindings, size properties (no layout engine: sizes are the set ones or the screen's).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows
{
    public abstract class FrameworkElement : UIElement, StandIn.Xaml.Core.IResourceScope
    {
        internal const double ScreenWidth = 480;
        internal const double ScreenHeight = 800;

        public static readonly DependencyProperty DataContextProperty = MakeDataContext();

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(FrameworkElement), new PropertyMetadata(""));

        public static readonly DependencyProperty TagProperty =
            DependencyProperty.Register("Tag", typeof(object), typeof(FrameworkElement), null);

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty MinWidthProperty =
            DependencyProperty.Register("MinWidth", typeof(double), typeof(FrameworkElement), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MinHeightProperty =
            DependencyProperty.Register("MinHeight", typeof(double), typeof(FrameworkElement), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaxWidthProperty =
            DependencyProperty.Register("MaxWidth", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty MaxHeightProperty =
            DependencyProperty.Register("MaxHeight", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.Register("Margin", typeof(Thickness), typeof(FrameworkElement), null);

        public static readonly DependencyProperty HorizontalAlignmentProperty =
            DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(FrameworkElement), new PropertyMetadata(HorizontalAlignment.Stretch));

        public static readonly DependencyProperty VerticalAlignmentProperty =
            DependencyProperty.Register("VerticalAlignment", typeof(VerticalAlignment), typeof(FrameworkElement), new PropertyMetadata(VerticalAlignment.Stretch));

        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata(null, (d, e) => ((FrameworkElement)d).ApplyStyleCore(e.NewValue)));

        public static readonly DependencyProperty FlowDirectionProperty =
            DependencyProperty.Register("FlowDirection", typeof(FlowDirection), typeof(FrameworkElement), null);

        public static readonly DependencyProperty LanguageProperty =
            DependencyProperty.Register("Language", typeof(XmlLanguage), typeof(FrameworkElement), null);

        public static readonly DependencyProperty CursorProperty =
            DependencyProperty.Register("Cursor", typeof(Cursor), typeof(FrameworkElement), null);

        private ResourceDictionary _resources;

        protected FrameworkElement()
        {
        }

        private static DependencyProperty MakeDataContext()
        {
            var dp = DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), null);
            dp.Inherits = true;
            return dp;
        }

        public object DataContext
        {
            get => GetValue(DataContextProperty);
            set => SetValue(DataContextProperty, value);
        }

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public object Tag
        {
            get => GetValue(TagProperty);
            set => SetValue(TagProperty, value);
        }

        public double Width
        {
            get => (double)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        public double Height
        {
            get => (double)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        public double MinWidth
        {
            get => (double)GetValue(MinWidthProperty);
            set => SetValue(MinWidthProperty, value);
        }

        public double MinHeight
        {
            get => (double)GetValue(MinHeightProperty);
            set => SetValue(MinHeightProperty, value);
        }

        public double MaxWidth
        {
            get => (double)GetValue(MaxWidthProperty);
            set => SetValue(MaxWidthProperty, value);
        }

        public double MaxHeight
        {
            get => (double)GetValue(MaxHeightProperty);
            set => SetValue(MaxHeightProperty, value);
        }

        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get => (HorizontalAlignment)GetValue(HorizontalAlignmentProperty);
            set => SetValue(HorizontalAlignmentProperty, value);
        }

        public VerticalAlignment VerticalAlignment
        {
            get => (VerticalAlignment)GetValue(VerticalAlignmentProperty);
            set => SetValue(VerticalAlignmentProperty, value);
        }

        public Style Style
        {
            get => (Style)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        public FlowDirection FlowDirection
        {
            get => (FlowDirection)GetValue(FlowDirectionProperty);
            set => SetValue(FlowDirectionProperty, value);
        }

        public XmlLanguage Language
        {
            get => (XmlLanguage)GetValue(LanguageProperty) ?? XmlLanguage.GetLanguage("en-US");
            set => SetValue(LanguageProperty, value);
        }

        public Cursor Cursor
        {
            get => (Cursor)GetValue(CursorProperty);
            set => SetValue(CursorProperty, value);
        }

        public double ActualWidth
        {
            get
            {
                if (!double.IsNaN(Width)) return Width;
                var parent = VisualParent as FrameworkElement;
                double width = parent != null ? parent.ActualWidth : ScreenWidth;
                return Math.Max(0, Math.Min(MaxWidth, width - Margin.Left - Margin.Right));
            }
        }

        public double ActualHeight
        {
            get
            {
                if (!double.IsNaN(Height)) return Height;
                var parent = VisualParent as FrameworkElement;
                double height = parent != null ? parent.ActualHeight : ScreenHeight;
                return Math.Max(0, Math.Min(MaxHeight, height - Margin.Top - Margin.Bottom));
            }
        }

        public DependencyObject Parent => VisualParent;

        public ResourceDictionary Resources
        {
            get => _resources ??= new ResourceDictionary();
            set => _resources = value;
        }

        internal bool HasResources => _resources != null;

        bool StandIn.Xaml.Core.IResourceScope.TryGetLocalResource(object key, out object value)
        {
            value = null;
            return HasResources && Resources.TryGetLocal(key, out value);
        }

        public event RoutedEventHandler Loaded;

        public event RoutedEventHandler Unloaded;

        public event SizeChangedEventHandler SizeChanged;

        public event EventHandler LayoutUpdated;

        public event EventHandler<ValidationErrorEventArgs> BindingValidationError;

        internal override bool IsFrameworkElement => true;

        internal override void OnBindingSourceError(Exception exception) => RaiseBindingValidationError(exception);

        public object FindName(string name)
        {
            return FindNameInScopes(name);
        }

        public BindingExpressionBase SetBinding(DependencyProperty dp, Binding binding)
        {
            return BindingOperations.SetBinding(this, dp, binding);
        }

        public BindingExpression GetBindingExpression(DependencyProperty dp) => GetBindingExpressionInternal(dp);

        public virtual void OnApplyTemplate()
        {
        }

        protected virtual Size MeasureOverride(Size availableSize) => new Size(0, 0);

        protected virtual Size ArrangeOverride(Size finalSize) => finalSize;

        internal override Size MeasureCore(Size availableSize) => MeasureOverride(availableSize);

        internal override void ArrangeCore(Rect finalRect) => ArrangeOverride(new Size(finalRect.Width, finalRect.Height));

        internal override void RaiseUnloaded()
        {
            Unloaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        internal override void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            LayoutUpdated?.Invoke(this, EventArgs.Empty);
            SizeChanged?.Invoke(this, new SizeChangedEventArgs(new Size(0, 0), new Size(ActualWidth, ActualHeight)) { OriginalSource = this });
        }

        internal void RaiseBindingValidationError(Exception exception)
        {
            BindingValidationError?.Invoke(this, new ValidationErrorEventArgs(exception) { OriginalSource = this });
        }
    }
}
