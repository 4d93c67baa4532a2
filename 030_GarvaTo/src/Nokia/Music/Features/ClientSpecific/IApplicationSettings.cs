/*
 * Key-value settings store: values are written as object, read back through a typed generic
 * lookup, and deleted by key.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IApplicationSettings
    {
        void Delete(string key);
        void PutValue(string key, object value);
        T Value<T>(string key);
    }
}
