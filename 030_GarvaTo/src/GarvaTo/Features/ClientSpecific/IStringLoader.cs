namespace GarvaTo.Features.ClientSpecific
{
  /// <summary>
  /// Abstracts the capability to retrieve strings from a string file.
  /// </summary>
  public interface IStringLoader
  {
    /// <summary>
    /// Returns the string stored under the given key.
    /// </summary>
    string GetString(string key);
  }
}
