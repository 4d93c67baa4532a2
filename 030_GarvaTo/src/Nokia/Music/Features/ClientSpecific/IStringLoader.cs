/*
 * Looks up and returns a string for the key it is given.
 */
namespace Nokia.Music.Features.ClientSpecific
{
   public interface IStringLoader
   {
      string GetString(string key);
   }
}
