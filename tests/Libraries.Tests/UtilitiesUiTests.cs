using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Nokia.Utilities;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.TileRenderer;
using Nokia.Utilities.UI.Localisation;
using Nokia.Utilities.UI.TileRenderer;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>041/043: tile pictures written as PNG, and the text direction of the UI language.</summary>
    public class UtilitiesUiTests
    {
        [Fact]
        public void BitmapIsWrittenAsAPngWithStraightColour()
        {
            var bitmap = new WriteableBitmap(2, 1);
            bitmap.Pixels[0] = unchecked((int)0xFFFF0000);
            bitmap.Pixels[1] = 0x40200000; // red at quarter alpha, premultiplied

            var png = new MemoryStream();
            bitmap.SavePng(png);
            var bytes = png.ToArray();

            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
            Assert.Equal(2, (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19]);
            var idat = IndexOf(bytes, "IDAT");
            var length = (bytes[idat - 4] << 24) | (bytes[idat - 3] << 16) | (bytes[idat - 2] << 8) | bytes[idat - 1];
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(new MemoryStream(bytes, idat + 4, length), CompressionMode.Decompress))
            {
                zlib.CopyTo(pixels);
            }

            Assert.Equal(new byte[] { 0, 255, 0, 0, 255, 127, 0, 0, 64 }, pixels.ToArray());
            Assert.True(IndexOf(bytes, "IEND") > idat);
        }

        [Fact]
        public void TileIsRenderedFromTheCachedImageToAPngInTheShellFolder()
        {
            var serialiser = new Serialiser();
            var source = "http://127.0.0.1/art/" + Guid.NewGuid().ToString("N") + ".png";
            var image = new MemoryStream();
            new WriteableBitmap(4, 4).SavePng(image);
            image.Position = 0;
            serialiser.EnsureFolderExists(ImageCachePipeline.CacheFolder);
            serialiser.EnsureSharedShellFolderExists();
            serialiser.CopyTo(image, ImageCachePipeline.GetCachePath(source));
            TileRenderer8.CacheStoreImageEngine = new ImageCachePipeline(new RequestFactory(), serialiser, new Network { IsNetworkAvailable = false });
            TileRenderer8.Serialiser = serialiser;

            var renderer = new TileRendererFactory().Create();
            renderer.ImageSource = new Uri(source);
            renderer.TitleText = "Evening";
            renderer.TileMode = TileMode.BoxedTitle;
            string saved = null;
            renderer.BeginRender(path => saved = path);

            Assert.StartsWith("/Shared/ShellContent/", saved);
            var png = serialiser.CreateMemoryStream(saved).ToArray();
            Assert.Equal((byte)'P', png[1]);
            Assert.Equal(336, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
            serialiser.Destroy(saved);
        }

        [Fact]
        public void RightToLeftLanguagesFlowRightToLeft()
        {
            Assert.Equal(FlowDirection.RightToLeft, new FlowDirectionHelper(new CultureInfo("ar-SA")).FlowDirection);
            Assert.Equal(FlowDirection.LeftToRight, new FlowDirectionHelper(new CultureInfo("en-GB")).FlowDirection);
        }

        private static int IndexOf(byte[] bytes, string chunk)
        {
            var name = chunk.Select(c => (byte)c).ToArray();
            for (var i = 0; i < bytes.Length - 4; i++)
            {
                if (bytes.Skip(i).Take(4).SequenceEqual(name))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
