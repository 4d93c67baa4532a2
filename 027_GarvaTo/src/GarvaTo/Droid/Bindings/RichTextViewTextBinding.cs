using System;
using Android.Text;
using Android.Text.Method;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Text" of a rich text view: marked-up text (bold, italics, links) shown formatted, with
    /// its links tappable.
    /// </summary>
    public class RichTextViewTextBinding : MvxTargetBinding
    {
        private readonly RichTextView _textView;

        public RichTextViewTextBinding(RichTextView textView)
            : base(textView)
        {
            _textView = textView;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override void SetValue(object value)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
            {
                _textView.Text = string.Empty;
                return;
            }

            _textView.TextFormatted = Html.FromHtml(text.Replace("\n", "<br/>"));
            _textView.MovementMethod = LinkMovementMethod.Instance;
        }
    }
}
