/*
 * Looks up strings by id from the Resources file of the BackgroundTaskHelper assembly, giving an
 * empty string when lookup fails.
 */
using Windows.ApplicationModel.Resources;

namespace BackgroundTaskHelper
{
    public sealed class BgStringResources
    {
        const string AssemblyName = "BackgroundTaskHelper";
        const string ResourceFilename = "Resources";

        public BgStringResources()
        {
        }

        public string Text(string id)
        {
            return LoadReswString(id, ResourceFilename);
        }

        string LoadReswString(string id, string reswFile)
        {
            string result = string.Empty;
            try
            {
                // Builds the loader path as assembly name, slash, file name:
                // "BackgroundTaskHelper/Resources".
                string linked = AssemblyName + "/" + reswFile;
                ResourceLoader loader = ResourceLoader.GetForViewIndependentUse(linked);
                result = loader.GetString(id);
            }
            catch { }
            // Any exception leaves result empty, so callers never see the error.
            return result;
        }
    }
}
