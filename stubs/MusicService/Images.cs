// Stand-in for the music service's image and stream hosts: tiny fixed files.
using System;

namespace MusicService
{
    /// <summary>
    /// A one-pixel PNG for every picture and a short silent MP3 frame for samples and streams.
    /// </summary>
    public static class Images
    {
        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        public static readonly byte[] SilentMp3 = new byte[]
        {
            0xFF, 0xFB, 0x90, 0x64, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
    }
}
