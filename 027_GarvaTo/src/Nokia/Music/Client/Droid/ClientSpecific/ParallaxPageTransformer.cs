using Android.Views;
using Java.Lang;
using Android.Support.V4.View;
using Android.Support.V4.App;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    internal class ParallaxPageTransformer : Object, ViewPager.IPageTransformer
    {
        private readonly FragmentManager _fragmentManager;

        public ParallaxPageTransformer(FragmentManager fragmentManager)
        {
            _fragmentManager = fragmentManager;
        }

        /// <summary>
        /// Position is 0 when the page is centred, -1 fully to the left and 1 fully to the right.
        /// </summary>
        public void TransformPage(View page, float position)
        {
            // Pages that are fully off screen are left as they are
            if (position <= -1f || position >= 1f)
                return;

            // The transition uses the position of the child fragments to make the
            // parallax effect, so each fragment must implement IParallaxView.

            var fragment = this.GetFragment(page);

            // Pages whose fragment does not implement IParallaxView are skipped.
            if (fragment != null)
            {
                fragment.ExecuteParallax(position);
            }
        }

        // Returns the IParallaxView fragment that owns the "page" view
        private IParallaxView GetFragment(View page)
        {
            // Finds the fragment by comparing its root view with the page, since the pager passes
            // only views.
            foreach (Fragment currentFragment in _fragmentManager.Fragments)
            {
                if (currentFragment != null && currentFragment.View == page)
                    return currentFragment as IParallaxView;
            }

            return null;
        }

        public interface IParallaxView
        {
            void ExecuteParallax(float position);
        }
    }
}
