/*
 * Names slide entrances and exits in four directions, plus one arc entrance.
 */
namespace GarvaTo.Droid
{
   public enum AnimationType
   {
      SlideUpIn,
      SlideDownIn,
      SlideUpOut,
      SlideDownOut,
      SlideRightIn,
      SlideRightOut,
      SlideLeftIn,
      SlideLeftOut,
      ArcIn
   }
}
