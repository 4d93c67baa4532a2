// Stand-in for android.widget.TextView (text from android:text, typed text through the launcher's `type`).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private Java.Lang.ICharSequence _text = new Java.Lang.String(string.Empty);

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ReadTextAttributes(attrs);
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private void ReadTextAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var text = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "text");
            if (text != null) _text = new Java.Lang.String(StandIn.Android.LayoutAttributes.ResolveText(text));
            var hint = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "hint");
            if (hint != null) Hint = StandIn.Android.LayoutAttributes.ResolveText(hint);
        }

        public virtual string Text
        {
            get { return _text?.ToString() ?? string.Empty; }
            set { SetTextInternal(new Java.Lang.String(value ?? string.Empty)); }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return _text; }
            set { SetTextInternal(value ?? new Java.Lang.String(string.Empty)); }
        }

        private void SetTextInternal(Java.Lang.ICharSequence value)
        {
            var before = Text;
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(before), 0, before.Length, value.ToString().Length));
            _text = value;
            var after = Text;
            if (before == after) return;
            TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, before.Length, after.Length));
            foreach (var watcher in _watchers.ToArray())
            {
                watcher.OnTextChanged(value, 0, before.Length, after.Length);
            }
            var editable = new StandIn.Android.Editable(after);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            foreach (var watcher in _watchers.ToArray()) watcher.AfterTextChanged(editable);
            OnTextChanged(value, 0, before.Length, after.Length);
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        private readonly System.Collections.Generic.List<ITextWatcher> _watchers = new System.Collections.Generic.List<ITextWatcher>();

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            _watchers.Add(watcher);
        }

        public void RemoveTextChangedListener(ITextWatcher watcher)
        {
            _watchers.Remove(watcher);
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        private IOnEditorActionListener _editorActionListener;

        public void SetOnEditorActionListener(IOnEditorActionListener listener)
        {
            _editorActionListener = listener;
        }

        /// <summary>The keyboard's action key (Enter / Search / Done) on this text field.</summary>
        public bool PerformEditorAction(ImeAction action)
        {
            if (EditorAction != null)
            {
                var args = new EditorActionEventArgs(false, action, new KeyEvent(KeyEventActions.Down, Keycode.Enter));
                EditorAction(this, args);
                if (args.Handled) return true;
            }
            if (_editorActionListener != null && _editorActionListener.OnEditorAction(this, action, new KeyEvent(KeyEventActions.Down, Keycode.Enter))) return true;
            OnEditorAction(action);
            return false;
        }

        public virtual void OnEditorAction(ImeAction actionCode)
        {
        }

        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        public void SetText(int resid)
        {
            Text = Resources.GetString(resid);
        }

        public void SetText(Java.Lang.ICharSequence text, BufferType type)
        {
            TextFormatted = text;
        }

        public void Append(string text)
        {
            Text = Text + text;
        }

        public string Hint { get; set; }

        public Java.Lang.ICharSequence HintFormatted
        {
            get { return Hint == null ? null : new Java.Lang.String(Hint); }
            set { Hint = value?.ToString(); }
        }

        public float TextSize { get; set; } = 14 * StandIn.Android.Screen.Density;

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        }

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        public void SetTextColor(Android.Content.Res.ColorStateList colors)
        {
            CurrentTextColor = new Color(colors.DefaultColor);
        }

        public void SetHintTextColor(Color color)
        {
        }

        public Typeface Typeface { get; set; }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }

        public void SetTypeface(Typeface tf)
        {
            Typeface = tf;
        }

        public GravityFlags Gravity { get; set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public void SetMaxLines(int maxlines)
        {
            MaxLines = maxlines;
        }

        public void SetLines(int lines)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
            if (singleLine) MaxLines = 1;
        }

        public void SetSingleLine()
        {
            MaxLines = 1;
        }

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public ImeAction ImeOptions { get; set; }

        public InputTypes InputType { get; set; }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public bool LinksClickable { get; set; }

        public int LineCount
        {
            get { return Math.Max(1, Text.Split('\n').Length); }
        }

        public Android.Text.Layout Layout
        {
            get { return new Android.Text.Layout(Text); }
        }

        public void SetTextAppearance(Context context, int resId)
        {
        }

        public void SetTextAppearance(int resId)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
        {
        }

        public int CompoundDrawablePadding { get; set; }

        public void SetHorizontallyScrolling(bool whether)
        {
        }

        public bool TextIsSelectable { get; set; }

        public void SetTextIsSelectable(bool selectable)
        {
            TextIsSelectable = selectable;
        }

        public bool AllCaps { get; set; }

        public void SetAllCaps(bool allCaps)
        {
            AllCaps = allCaps;
        }

        public float LineSpacingExtra { get; set; }

        public void SetLineSpacing(float add, float mult)
        {
            LineSpacingExtra = add;
        }

        public Android.Text.IInputFilter[] GetFilters()
        {
            return new Android.Text.IInputFilter[0];
        }

        public void SetFilters(Android.Text.IInputFilter[] filters)
        {
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; private set; }

            public KeyEvent Event { get; private set; }
        }
    
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }

        public int MaxWidth { get; private set; } = int.MaxValue;

        public void SetMaxWidth(int maxpixels) { MaxWidth = maxpixels; }
    }
}
