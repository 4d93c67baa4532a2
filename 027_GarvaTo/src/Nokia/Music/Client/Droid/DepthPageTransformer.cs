/*
 * ViewPager page transformer. Pages from position -1 to 0 show unchanged, pages more than one page
 * away are hidden, and the page right of centre fades and shrinks.
 */
using System;
using Android.Support.V4.View;
using Android.Views;

namespace Nokia.Music.Client.Droid
{
public class DepthPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
{
	public void TransformPage(View page, float position)
	{
		int pageWidth = page.Width;

		if (position < -1) 
		{ 
			page.Alpha = 0;
		}
		else if (position <= 0) 
		{ 
			page.Alpha = 1;
			page.TranslationX = 0;
			page.ScaleX = 1;
			page.ScaleY = 1;
		}
		else if (position <= 1) 
		{ 
			page.Alpha = 1 - position;
			page.TranslationX = pageWidth * -position;
			
			// At position 0.5 the page has alpha 0.5 and scale 0.85 + 0.5 × 0.15 = 0.925, and a
			// TranslationX of minus half a width holds it in place.
			float scaleFactor = 0.85f + (1-Math.Abs(position)) * (1-0.85f);
			page.ScaleX = scaleFactor;
			page.ScaleY = scaleFactor;
		}
		else
		{
			page.Alpha = 0;
		}
	}
}
}
