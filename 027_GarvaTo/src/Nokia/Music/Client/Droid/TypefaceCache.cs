using Android.Content;
using Android.Graphics;
using Nokia.Music.Features.Utilities.Logging;
using System;
using System.Collections.Generic;

namespace Nokia.Music.Client.Droid
{
  /// <summary>
  /// Each font asset is loaded once per name and reused for the life of the process.
  /// </summary>
  public static class TypefaceCache
  {
    /// <summary>
    /// Access is not synchronized, so all calls must come from one thread.
    /// </summary>
    private static Dictionary<string, Typeface> _cache = new Dictionary<string, Typeface>();

    public static Typeface GetTypeface(Context context, string name)
    {
      if (name == null)
      {
        return Typeface.Default;
      }

      // Failed loads are not cached, so a missing asset is retried and logged on every call.
      if (_cache.ContainsKey(name))
      {
        return _cache[name];
      }

      Typeface result = null;

      try
      {
        result = Typeface.CreateFromAsset(context.Assets, name);
      }
      catch (Exception err)
      {
        //If we had a problem creating the typeface from the asset file then thrown the asset name and move on.
        Logger.Warning("TypefaceCache", "Could not load custom font with name '{0}': {1}", name, err.Message);
        return Typeface.Default;
      }
      
      if (result != null)
      {
        _cache[name] = result;
      }

      return result;
    }
  }
}
