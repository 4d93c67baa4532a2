// Stand-in for android.text.Layout (line information of a text view's text).
namespace Android.Text
{
    public class Layout : Java.Lang.Object
    {
        private readonly string[] _lines;

        public Layout(string text)
        {
            _lines = (text ?? string.Empty).Split('\n');
        }

        public int LineCount
        {
            get { return _lines.Length; }
        }

        public int GetEllipsisCount(int line)
        {
            return 0;
        }

        public int GetLineEnd(int line)
        {
            int end = 0;
            for (int i = 0; i <= line && i < _lines.Length; i++) end += _lines[i].Length + (i < line ? 1 : 0);
            return end;
        }
    }
}
