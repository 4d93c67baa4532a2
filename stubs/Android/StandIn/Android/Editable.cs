// Stand-in support: the editable text passed to text watchers.
using Android.Text;

namespace StandIn.Android
{
    public sealed class Editable : Java.Lang.Object, IEditable
    {
        private string _text;

        public Editable(string text)
        {
            _text = text ?? string.Empty;
        }

        public int Length()
        {
            return _text.Length;
        }

        public char CharAt(int index)
        {
            return _text[index];
        }

        public void Clear()
        {
            _text = string.Empty;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
