using System;
using Nokia.Utilities.Serialisation;

namespace Nokia.TileRendering
{
    /// <summary>
    /// Creates tile images in the app's isolated storage (the Shared/ShellContent folder the Start
    /// screen reads tile images from).
    /// </summary>
    public sealed class TileFactory : ITileFactory
    {
        private readonly ISerialiser _serialiser;

        public TileFactory(ISerialiser serialiser)
        {
            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }

            _serialiser = serialiser;
        }

        public TileInstance CreateTileInstance(string fileName, TileTemplate template, TileSizes size)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            return new TileInstance(_serialiser, fileName, template, size);
        }
    }
}
