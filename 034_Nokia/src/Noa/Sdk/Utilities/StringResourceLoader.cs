/*
 * Looks up localized strings in the SDK assembly's own resource map; the ResourceLoader is created
 * on the first call and reused afterwards.
 */
using System.Reflection;
using Windows.ApplicationModel.Resources;

namespace Nokia.Noa.Sdk.Utilities
{
    internal class StringResourceLoader
    {
               /// <summary>
        /// Gets the string assosiated with the specified resourcename
        /// </summary>
        /// <param name="resourcename"></param>
        /// <returns></returns>
        private static ResourceLoader _resourceLoader;
        internal static string GetStringResource(string resourcename)
        {
            if (_resourceLoader == null)
            {
                var sdkassembly = typeof(StringResourceLoader).GetTypeInfo().Assembly;
                // The map name is this assembly's name plus "/Resources", so keys are looked up in
                // the library's resources rather than the host app's.
                _resourceLoader = new ResourceLoader(sdkassembly.GetName().Name + "/Resources");
                
            }
            
            return _resourceLoader.GetString(resourcename);
        }
    }
}
