// The custom view attributes the older copy's controls read (the Resource designer pieces of this copy have no
// Attribute or Styleable class): ids for the attributes, and each control's styleable in the order its code reads.
#pragma warning disable 1591
namespace Nokia.Music.Client.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public const int placeHolder = 2130771968;
            public const int errorImage = 2130771969;
            public const int fadeIn = 2130771970;
            public const int clickOpacity = 2130771971;
            public const int IsNested = 2130771972;
            public const int IsSwipeEnabled = 2130771973;
            public const int typeface = 2130771974;
            public const int indicatorColor = 2130771975;
            public const int indicatorThickness = 2130771976;
            public const int panelHeight = 2130771977;
            public const int shadowHeight = 2130771978;
            public const int paralaxOffset = 2130771979;
            public const int fadeColor = 2130771980;
            public const int dragView = 2130771981;
        }

        public partial class Styleable
        {
            public static int[] CacheImageView = new int[] { Attribute.placeHolder, Attribute.errorImage, Attribute.fadeIn, Attribute.clickOpacity };
            public const int CacheImageView_placeHolder = 0;
            public const int CacheImageView_errorImage = 1;
            public const int CacheImageView_fadeIn = 2;
            public const int CacheImageView_clickOpacity = 3;
            public static int[] CustomViewPager = new int[] { Attribute.IsNested, Attribute.IsSwipeEnabled };
            public const int CustomViewPager_IsNested = 0;
            public const int CustomViewPager_IsSwipeEnabled = 1;
            public static int[] EnhancedTextView = new int[] { Attribute.typeface };
            public const int EnhancedTextView_typeface = 0;
            public static int[] SlidingPageIndicator = new int[] { Attribute.indicatorColor, Attribute.indicatorThickness };
            public const int SlidingPageIndicator_indicatorColor = 0;
            public const int SlidingPageIndicator_indicatorThickness = 1;
            public static int[] SlidingUpPanelLayout = new int[] { Attribute.panelHeight, Attribute.shadowHeight, Attribute.paralaxOffset, Attribute.fadeColor, Attribute.dragView };
            public const int SlidingUpPanelLayout_panelHeight = 0;
            public const int SlidingUpPanelLayout_shadowHeight = 1;
            public const int SlidingUpPanelLayout_paralaxOffset = 2;
            public const int SlidingUpPanelLayout_fadeColor = 3;
            public const int SlidingUpPanelLayout_dragView = 4;
        }
    }
}
#pragma warning restore 1591
