using System;
using System.IO;
using System.Windows.Media.Imaging;
using Nokia.Utilities;
using Nokia.Utilities.Serialisation;

namespace Nokia.TileRendering
{
    /// <summary>
    /// One tile image: its template drawn at the tile's size into Shared/ShellContent/&lt;file name&gt;.
    /// </summary>
    public sealed class TileInstance
    {
        public const string ShellContentFolder = "Shared/ShellContent";

        private readonly ISerialiser _serialiser;

        internal TileInstance(ISerialiser serialiser, string fileName, TileTemplate template, TileSizes size)
        {
            _serialiser = serialiser;
            FileName = fileName;
            Template = template;
            Size = size;
        }

        public string FileName { get; private set; }

        public TileTemplate Template { get; private set; }

        public TileSizes Size { get; private set; }

        /// <summary>
        /// Gets the path of the image in isolated storage.
        /// </summary>
        public string ImagePath
        {
            get { return ShellContentFolder + "/" + FileName; }
        }

        /// <summary>
        /// Gets the URI a tile takes the image from.
        /// </summary>
        public Uri ImageUri
        {
            get { return new Uri("isostore:/" + ImagePath, UriKind.Absolute); }
        }

        /// <summary>
        /// Draws the template and writes the image, replacing an earlier one of the same name.
        /// </summary>
        public void CreateImage()
        {
            var pixels = Size.ToPixelSize();
            Template.Prepare(pixels);
            var bitmap = new WriteableBitmap(Template, null);
            using (var stream = new MemoryStream())
            {
                bitmap.SavePng(stream);
                stream.Seek(0, SeekOrigin.Begin);
                _serialiser.EnsureSharedShellFolderExists();
                _serialiser.CopyTo(stream, ImagePath, false);
            }
        }
    }
}
