/*
 * Maps the file and directory calls of IFileOperations onto System.IO, resolving every relative
 * name through the base class's CreateFullFilePathFromFileName. The work runs synchronously and is
 * wrapped in completed tasks. MoveFile can encrypt on the way by reading the source, writing the
 * destination through the injected encryptor and then deleting the source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Offline;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public class AndroidFileOperations : AndroidFileIOBase, IFileOperations
    {
        /// <summary>
        /// Used only by MoveFile when encryption is requested.
        /// </summary>
        private readonly IOfflineTrackEncryptor _encryptor;

        public AndroidFileOperations(Context context, IOfflineTrackEncryptor encryptor)
            : base(context)
        {
            _encryptor = encryptor;
        }

        public async Task CreateDirectoryIfDoesntExistAsync(string path)
        {
            if (!await ExistsAsync(path))
            {
                await CreateDirectoryAsync(path);
            }
        }

        public Task CreateDirectoryAsync(string directory)
        {
            Directory.CreateDirectory(CreateFullFilePathFromFileName(directory));
            // The directory already exists at this point, so a completed task only satisfies the
            // async signature.
            return Task.FromResult(0);
        }

        public Task<bool> DirectoryExistsAsync(string directory)
        {
            var directoryExists = Directory.Exists(CreateFullFilePathFromFileName(directory));
            return Task.FromResult(directoryExists);
        }

        public async Task<Stream> CreateFileWriteStreamAsync(string path)
        {
            // Any existing file is deleted first, then FileMode.Create creates a new empty file
            // for the returned stream.
            if (await ExistsAsync(path))
            {
                await DeleteAsync(path);
            }

            return new FileStream(CreateFullFilePathFromFileName(path), FileMode.Create);
        }

        public Task<Stream> ReadFileStreamAsync(string path)
        {
            // FileMode.Open throws if the file is missing, and the caller owns and must dispose
            // the stream.
            var stream = new FileStream(CreateFullFilePathFromFileName(path), FileMode.Open);
            return Task.FromResult((Stream)stream);
        }

        public async Task CleanDirectoryAsync(string directory)
        {
            if (await DirectoryExistsAsync(directory))
            {
                // The recursive delete removes all contents, and the CreateDirectoryAsync call
                // below always leaves an empty directory, whether or not one existed before.
                Directory.Delete(CreateFullFilePathFromFileName(directory), true);
            }

            await CreateDirectoryAsync(directory);
        }

        public string CreateFullNativePath(string path)
        {
            return CreateFullFilePathFromFileName(path);
        }

        public Uri CreateFullNativeUri(string path)
        {
            // UriKind.Relative is applied to the resolved native path exactly as that path is.
            return new Uri(CreateFullNativePath(path), UriKind.Relative);
        }

        public async Task<IEnumerable<string>> FetchFilesInDirectoryAsync(string path)
        {
            // A missing directory yields an empty list instead of an exception. When the directory
            // exists, the result holds full paths and is enumerated lazily.
            IEnumerable<string> files = new List<string>();
            if (await DirectoryExistsAsync(path))
            {
                files = Directory.EnumerateFiles(CreateFullFilePathFromFileName(path));
            }

            return files;
        }

        public Task DeleteAsync(string saveName)
        {
            Delete(saveName);

            return Task.FromResult(0);
        }

        public Task<bool> ExistsAsync(string saveName)
        {
            var fileExists = Exists(saveName);

            return Task.FromResult(fileExists);
        }

        /// <summary>
        /// With encrypt false this is a plain File.Move, which throws if the destination already
        /// exists. The encrypt branch overwrites the destination instead, because
        /// CreateFileWriteStreamAsync deletes it first.
        /// </summary>
        public async Task MoveFile(string path, string destinationPath, bool encrypt = false)
        {
            if (encrypt)
            {
                using (var source = await ReadFileStreamAsync(path))
                using (var destination = await CreateFileWriteStreamAsync(destinationPath))
                {
                    _encryptor.PartEncryptStream(source, destination);
                }

                // The source is deleted only after both using blocks have closed the streams, so
                // its handle is released by then.
                System.IO.File.Delete(CreateFullFilePathFromFileName(path));
            }
            else
            {
                System.IO.File.Move(CreateFullFilePathFromFileName(path), CreateFullFilePathFromFileName(destinationPath));
            }
        }
    }
}
