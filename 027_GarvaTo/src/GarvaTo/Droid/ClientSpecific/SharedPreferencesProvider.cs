using System;
using Android.Content;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// The app's settings, kept in its shared preferences.
    /// </summary>
    public class SharedPreferencesProvider : ISettingsStorage
    {
        private readonly ISharedPreferences _sharedPreferences;

        public SharedPreferencesProvider(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _sharedPreferences = context.GetSharedPreferences("GarvaToPrefs", FileCreationMode.Private);
        }

        public void Delete(string key)
        {
            var settingsEditor = _sharedPreferences.Edit();
            settingsEditor.Remove(key);
            settingsEditor.Apply();
        }

        public void PutValue(string key, Object value)
        {
            var settingsEditor = _sharedPreferences.Edit();
            
            var type = value.GetType();

            if (type == typeof(bool))
            {
                settingsEditor.PutBoolean(key, (bool)value);
            }
            else if (type == typeof(int))
            {
                settingsEditor.PutInt(key, (int)value);
            }
            else if (type == typeof(string))
            {
                settingsEditor.PutString(key, (string)value);
            }
            else if (type == typeof(float))
            {
                settingsEditor.PutFloat(key, (float)value);
            }
            else if (value is System.Collections.Generic.ICollection<string>)
            {
                settingsEditor.PutStringSet(key, (System.Collections.Generic.ICollection<string>)value);
            }
            else
            {
                throw new InvalidOperationException(string.Format("The type {0} is not supported with this implementation of ISettingsStorage", type));
            }

            settingsEditor.Apply();
        }

        public T Value<T>(string key)
        {
            var type = typeof(T);

            // A nullable type reads null while the key is unset (the callers' "never answered").
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (!_sharedPreferences.Contains(key))
                {
                    return default(T);
                }

                type = underlying;
            }

            if (type == typeof(bool))
            {
                return (T)(Object)_sharedPreferences.GetBoolean(key, false);                
            }
            else if (type == typeof(int))
            {
                return (T)(Object)_sharedPreferences.GetInt(key, 0);
            }
            else if (type == typeof(string))
            {
                return (T)(Object)_sharedPreferences.GetString(key, null);
            }
            else if (type == typeof(float))
            {
                return (T)(Object)_sharedPreferences.GetFloat(key, 0.0f);
            }
            else if (type == typeof(System.Collections.Generic.ICollection<string>))
            {
                return (T)_sharedPreferences.GetStringSet(key, null);
            }

            throw new InvalidOperationException(string.Format("The type {0} is not supported with this implementation of ISettingsStorage", type));
        }
    }
}
