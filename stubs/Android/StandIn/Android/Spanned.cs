// Stand-in support: styled text (the plain text plus the markup it came from).
using Android.Text;

namespace StandIn.Android
{
    public sealed class Spanned : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public Spanned(string text, string markup)
        {
            _text = text ?? string.Empty;
            Markup = markup;
        }

        public string Markup { get; private set; }

        public int Length()
        {
            return _text.Length;
        }

        public char CharAt(int index)
        {
            return _text[index];
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
