/*
 * Supplies the three pages of the first-run tour. GetItem only creates a blank PlayMeFragment.
 * InstantiateItem, which the pager calls for each position, fills the fragment with two images and
 * a title and subtitle string chosen by position. Only the last page is passed true.
 */
using Android.Content;
using Android.Support.V4.App;
using GarvaTo.Droid.ClientSpecific;

namespace GarvaTo.Droid
{
    public class FtuTourFragmentAdapter : FragmentPagerAdapter
    {
        readonly Context _context;

        public FtuTourFragmentAdapter(Context context, FragmentManager fm)
            : base(fm)
        {
            this._context = context;
        }

        public override int Count
        {
            // This is fixed at three, and any change must be matched in the switch below, whose
            // default case serves every position from 2 upwards.
            get { return 3; }
        }

        public override Fragment GetItem(int position)
        {
            //create a new instance of PlayMeFragment
            return Fragment.Instantiate(this._context, Java.Lang.Class.FromType(typeof(PlayMeFragment)).Name);
        }

        public override Java.Lang.Object InstantiateItem(Android.Views.ViewGroup container, int position)
        {
            // The base call may return an existing fragment that the fragment manager restored
            // instead of a new one from GetItem, so setting the controls here covers both cases.
            var playMeFragment = base.InstantiateItem(container, position) as PlayMeFragment;
            switch (position)
            {
                case 0:
                    playMeFragment.SetControls(Resource.Drawable.PromotionalImage4, Resource.Drawable.PromotionalImage5, Resource.String.FtuJustForYouTitle, Resource.String.FtuJustForYouSubTitle, false);
                    break;
                case 1:
                    playMeFragment.SetControls(Resource.Drawable.PromotionalImage1, Resource.Drawable.PromotionalImage2, Resource.String.FtuChartsTitle, Resource.String.FtuChartsSubTitle, false);
                    break;
                default:
                    playMeFragment.SetControls(Resource.Drawable.PromotionalImage3, Resource.Drawable.PromotionalImage0, Resource.String.FtuFeaturingTitle, Resource.String.FtuFeaturingSubTitle, true);
                    break;
            }

            return playMeFragment;
        }
    }
}
