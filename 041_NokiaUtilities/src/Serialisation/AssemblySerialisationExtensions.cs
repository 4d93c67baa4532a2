using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Nokia.Utilities.Serialisation
{
    /// <summary>
    /// Provides a number of static methods related to the serialisation / deserialisation of settings on a <see cref="Assembly"/>
    /// </summary>
    public static class AssemblySerialisationExtensions
    {
        /// <summary>
        /// Deserialise an embedded XML file
        /// </summary>
        /// <typeparam name="T">The type of the settings to return</typeparam>
        /// <param name="assembly">The assembly to search</param>
        /// <param name="resourceFilename">The name of the embedded resource file containing the XML</param>
        /// <returns>The serialised instance of T</returns>
        public static T DeserialiseXmlFromAssembly<T>(this Assembly assembly, string resourceFilename)
            where T : class
        {
            // Throws an IOException when the resource is missing, so a bad name never reaches the
            // serializer.
            var data = GetStringResource(assembly, resourceFilename);

            var serialiser = new XmlSerializer(typeof(T));

            using (TextReader sr = new StringReader(data))
            {
                // Deserialize throws InvalidOperationException when the XML does not match T.
                return (T)serialiser.Deserialize(sr);
            }
        }

        /// <summary>
        /// Gets an embedded resource by filename as a <see cref="Stream"/>
        /// </summary>
        /// <param name="assembly">The assembly to search.</param>
        /// <param name="resourceFilename">The embedded resource's filename.</param>
        /// <returns>The Stream flow providing access to the embedded resource</returns>
        public static Stream GetStreamResource(this Assembly assembly, string resourceFilename)
        {
            // An empty name throws ArgumentNullException as well, not only a null one.
            if (string.IsNullOrEmpty(resourceFilename))
            {
                throw new ArgumentNullException("resourceFilename");
            }

            var assemblyName = new AssemblyName(assembly.FullName).Name;
            // Resource names are prefixed with the simple assembly name; for an assembly "MyApp"
            // and the file "Settings.xml", the name is "MyApp.Settings.xml". Subfolders need
            // dotted names.
            var resource = string.Format("{0}.{1}", assemblyName, resourceFilename);

            // Returns null when no resource matches, unlike GetStringResource, which throws. The
            // caller owns and disposes the stream.
            return assembly.GetManifestResourceStream(resource);
        }

        /// <summary>
        /// Gets an embedded resource by filename as a <see cref="string"/>
        /// </summary>
        /// <param name="assembly">The assembly to search.</param>
        /// <param name="resourceFilename">The embedded resource's filename.</param>
        /// <returns>The contents of the embedded resource as a string</returns>
        public static string GetStringResource(this Assembly assembly, string resourceFilename)
        {
            if (string.IsNullOrEmpty(resourceFilename))
            {
                throw new ArgumentNullException("resourceFilename");
            }

            var assemblyName = new AssemblyName(assembly.FullName).Name;
            var resource = string.Format("{0}.{1}", assemblyName, resourceFilename);

            using (Stream stream = assembly.GetManifestResourceStream(resource))
            {
                if (stream == null)
                {
                    // Lists every embedded resource name in the message, to help spot a wrong
                    // prefix or folder.
                    string availableResources = string.Join(", ", assembly.GetManifestResourceNames());
                    throw new IOException(string.Format("Unable to find embedded resouce '{0}'. Available resources: '{1}'",
                        resource, availableResources));
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
