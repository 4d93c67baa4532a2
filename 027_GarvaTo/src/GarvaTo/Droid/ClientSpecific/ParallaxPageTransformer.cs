/*
 * Lets a ViewPager drive a parallax effect inside its page fragments. For each page that is partly
 * on screen, it finds the fragment in the given fragment manager whose root view is that page. If
 * that fragment implements IParallaxView, it passes the fragment the current scroll position.
 */
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;

namespace GarvaTo.Droid.ClientSpecific
{
    class ParallaxPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        readonly FragmentManager _fragmentManager;

        public ParallaxPageTransformer(FragmentManager fragmentManager)
        {
            _fragmentManager = fragmentManager;
        }

        public void TransformPage(View page, float position)
        {
            // A position of -1 or less, or 1 or more, means the page is fully off screen, so
            // nothing is done; for example, 0.5 means the page is half scrolled away.
            if (position <= -1f || position >= 1f)
            {
                return;
            }

            var parallaxView = GetFragment(page);
            if (parallaxView != null)
            {
                parallaxView.ExecuteParallax(position);
            }
        }

        IParallaxView GetFragment(View page)
        {
            // A linear scan compares views by reference, and it returns null if no fragment owns
            // the page or if the owner does not implement the interface.
            foreach (var fragment in _fragmentManager.Fragments)
            {
                if (fragment != null && fragment.View == page)
                {
                    return fragment as IParallaxView;
                }
            }
            return null;
        }

        public interface IParallaxView
        {
            void ExecuteParallax(float position);
        }
    }
}
