using System;
using System.IO;
using System.Text.RegularExpressions;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Local
{
    /// <summary>
    /// A music file of the library or one opened with the app, described by where it lies: the
    /// library's layout is Artist\Album\[NN ]Title.ext, so the album is the file's folder, the
    /// artist the folder above it, and a leading track number gives the track's index. A file
    /// outside that layout keeps the names it has (unknown artist or album stay empty).
    /// Protected formats (.wma with DRM) are not told apart here: IsDrm stays false.
    /// </summary>
    internal sealed class LocalMyMusicSong
    {
        private static readonly Regex TrackPrefix = new Regex(@"^(?<index>\d{1,3})\s*[-._ ]\s*(?<title>.+)$");

        private readonly StorageFile _file;
        private readonly MyMusicMediaSource _mediaSource;

        public LocalMyMusicSong(StorageFile file, MyMusicMediaSource mediaSource)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            _file = file;
            _mediaSource = mediaSource;
        }

        public MyMusicSong ToMyMusicSong()
        {
            string path = _file.Path;
            string title = Path.GetFileNameWithoutExtension(path);
            uint index = 0;
            var match = TrackPrefix.Match(title);
            if (match.Success)
            {
                index = uint.Parse(match.Groups["index"].Value);
                title = match.Groups["title"].Value.Trim();
            }

            string albumFolder = Path.GetDirectoryName(path);
            string album = _mediaSource == MyMusicMediaSource.LocalLibrary ? Path.GetFileName(albumFolder) : string.Empty;
            string artistFolder = string.IsNullOrEmpty(albumFolder) ? null : Path.GetDirectoryName(albumFolder);
            string artist = _mediaSource == MyMusicMediaSource.LocalLibrary && !string.IsNullOrEmpty(artistFolder) ? Path.GetFileName(artistFolder) : string.Empty;

            return new MyMusicSong
            {
                Id = path.ToFastFilePathHash(),
                Path = path,
                Name = title,
                Artist = artist ?? string.Empty,
                Album = album ?? string.Empty,
                Genre = string.Empty,
                Index = index,
                MediaSource = _mediaSource
            };
        }
    }
}
