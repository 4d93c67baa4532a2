using System.Collections.Generic;
using System.IO;
using System.Text;
using Nokia.Build.DllEncoder;
using Nokia.Build.DllEncoder.File;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>007: files are XOR-encoded for packaging and decode back to the same bytes.</summary>
    public class DllEncoderTests
    {
        /// <summary>IFile over in-memory files.</summary>
        private sealed class MemoryFiles : IFile
        {
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

            public Stream OpenRead(string path) => new MemoryStream(Files[path]);

            public Stream Create(string path) => new StoredOnDispose(this, path);

            private sealed class StoredOnDispose : MemoryStream
            {
                private readonly MemoryFiles owner;
                private readonly string path;

                public StoredOnDispose(MemoryFiles owner, string path)
                {
                    this.owner = owner;
                    this.path = path;
                }

                protected override void Dispose(bool disposing)
                {
                    owner.Files[path] = ToArray();
                    base.Dispose(disposing);
                }
            }
        }

        [Fact]
        public void EncodedFileDecodesToTheOriginal()
        {
            var files = new MemoryFiles();
            var original = Encoding.ASCII.GetBytes("MZ library bytes for packaging");
            files.Files["lib.dll"] = original;
            var encoder = new XorEncoder(files);

            encoder.Encode("lib.dll", "lib.enc");
            encoder.Decode("lib.enc", "lib.out");

            Assert.Equal(original.Length, files.Files["lib.enc"].Length);
            Assert.NotEqual(original, files.Files["lib.enc"]);
            Assert.Equal(original, files.Files["lib.out"]);
        }

        [Fact]
        public void TheStreamOverloadLeavesTheCallersStreamsOpen()
        {
            var original = Encoding.ASCII.GetBytes("MZ library bytes for packaging");
            var encoder = new XorEncoder(new MemoryFiles());
            var encoded = new MemoryStream();
            var decoded = new MemoryStream();

            encoder.Encode(new MemoryStream(original), encoded);
            encoded.Position = 0;
            encoder.Decode(encoded, decoded);

            Assert.Equal(original, decoded.ToArray());
        }
    }
}
