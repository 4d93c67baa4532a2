/*
 * A key-value settings store: values go in as object and come back typed through Value<T>.
 */
namespace GarvaTo.Features.ClientSpecific
{
  public interface ISettingsStorage
  {
    void Delete( string key);

    void PutValue(string key, object value);

    T Value<T>(string key);
  }
}
