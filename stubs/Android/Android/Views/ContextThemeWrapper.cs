// Stand-in for android.view.ContextThemeWrapper.
using Android.Content;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(Context baseContext, int themeResId)
            : base(baseContext)
        {
        }

        public int ThemeResId { get; private set; }

        public override void SetTheme(int resId)
        {
            ThemeResId = resId;
        }
    }
}
