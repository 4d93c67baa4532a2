/*
 * Supplies the three pages of the first-run tour as PlayMeFragment instances, each with its own
 * background, icon, title and message. All three share the click listener given to the
 * constructor.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Nokia.Music.Client.Droid;
using Android.Support.V4.App;

namespace Nokia.Music.Client.Droid
{
    public class FtuTourFragmentAdapter : FragmentPagerAdapter
    {
        private View.IOnClickListener _clickListener;

        public FtuTourFragmentAdapter(FragmentManager fm, View.IOnClickListener clickListener) : base(fm)
        {
            _clickListener = clickListener;
        }

        /// <summary>
        /// Fixed at three, matching the cases in GetItem.
        /// </summary>
        public override int Count
        {
            get { return 3; }
        }

        /// <summary>
        /// Position 0 is the home page and 1 the friend page. Every other position, including 2,
        /// builds the last page, the only one with showNextButton set.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return new PlayMeFragment(Resource.Drawable.bg_playme_home, Resource.Drawable.tutorial_home, Resource.String.ftu_playme_header_1, Resource.String.ftu_playme_header_msg_1, _clickListener);

                case 1:
                    return new PlayMeFragment(Resource.Drawable.bg_playme_friend, Resource.Drawable.tutorial_favorite, Resource.String.ftu_playme_header_2, Resource.String.ftu_playme_header_msg_2, _clickListener);

                default:
                    return new PlayMeFragment(Resource.Drawable.bg_playme_music, Resource.Drawable.tutorial_play, Resource.String.ftu_playme_header_3, Resource.String.ftu_playme_header_msg_3, _clickListener,showNextButton:true);
            }
        }
    }
}
