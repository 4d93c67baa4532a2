/*
 * Turns the serialiser's delete calls into bool results: each method calls the matching Destroy
 * method and returns false if that throws any exception, true otherwise.
 */
namespace Nokia.Utilities.Serialisation
{
    using System;

    public static class SerialiserExtensions
    {
        public static bool TryDestroy(this ISerialiser serialiser, string filename)
        {
            try
            {
                serialiser.Destroy(filename);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool TryDestroyAll(this ISerialiser serialiser, string filePattern)
        {
            try
            {
                // Serialiser.DestroyAll keeps deleting after a failure and throws the last error
                // at the end, so false can still mean some files were removed.
                serialiser.DestroyAll(filePattern);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool TryDestroyFolder(this ISerialiser serialiser, string folder)
        {
            try
            {
                serialiser.DestroyFolder(folder);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
