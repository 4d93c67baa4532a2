/*
 * Lets a caller set the total result count, which is write-only.
 */
namespace GarvaTo.Droid
{
  public interface IEndlessScroll
   {
      int TotalResults { set; }
   }
}
