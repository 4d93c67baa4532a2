/*
 * Implements IFileOperations with synchronous System.IO calls wrapped in completed tasks, so all
 * work runs on the caller's thread. Every relative path is turned into a full path through the
 * base class before use. Writes replace existing files. MoveFile either renames the file, or
 * copies it through the encryptor and then removes the source.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading.Tasks;
	using Android.Content;
	using GarvaTo.Features.ClientSpecific;
	using GarvaTo.Features.Offline;

	public class AndroidFileOperations : AndroidFileIOBase, IFileOperations
	{
        private readonly IOfflineTrackEncryptor _encryptor;

		public AndroidFileOperations(Context context, IOfflineTrackEncryptor encryptor)
			: base(context)
		{
            _encryptor = encryptor;
		}

        public async Task CreateDirectoryIfDoesntExistAsync(string path)
        {
            var exists = await ExistsAsync(path);
            if (!exists)
            {
                await CreateDirectoryAsync(path);
            }
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders and does nothing if the
        /// folder already exists.
        /// </summary>
        private Task CreateDirectoryAsync(string directory)
        {
            Directory.CreateDirectory(this.CreateFullFilePathFromFileName(directory));
            return Task.FromResult(0);
        }

        public Task<bool> DirectoryExistsAsync(string directory)
        {
			return Task.FromResult(Directory.Exists(
				this.CreateFullFilePathFromFileName(directory)));
        }

        /// <summary>
        /// Any existing file is removed first through the base Delete, which takes the shared lock.
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public async Task<Stream> CreateFileWriteStreamAsync(string path)
        {
            var existingFile = await ExistsAsync(path);
            if (existingFile)
            {
                await DeleteAsync(path);
            }

            var fullPath = this.CreateFullFilePathFromFileName(path);
            return new FileStream(fullPath, FileMode.Create);
        }

        public Task<Stream> ReadFileStreamAsync(string path)
        {
            var fullPath = this.CreateFullFilePathFromFileName(path);
            // FileMode.Open throws FileNotFoundException when the file is missing.
            return Task.FromResult((Stream)new FileStream(fullPath, FileMode.Open));
        }

        /// <summary>
        /// Only files directly inside the folder are deleted; subfolders stay. A missing folder is
        /// created instead, so afterwards the folder exists and holds no top-level files.
        /// </summary>
        public async Task CleanDirectoryAsync(string directory)
        {
			var directoryExists = await DirectoryExistsAsync(directory);
            if (directoryExists)
            {
	            foreach (var file in Directory.EnumerateFiles(this.CreateFullFilePathFromFileName(directory)))
	            {
		            File.Delete(file);
	            }
            }
            else
            {
                await this.CreateDirectoryAsync(directory);
            }
        }

        public string CreateFullNativePath(string path, bool includeVersion = true)
        {
			return this.CreateFullFilePathFromFileName(path, includeVersion);
        }

        public Uri CreateFullNativeUri(string path)
        {
            // UriKind.Relative is used even though the string is a full path.
            return new Uri(this.CreateFullNativePath(path), UriKind.Relative);
        }

        /// <summary>
        /// Returns full file paths, not bare names. A missing directory gives an empty list.
        /// </summary>
        public async Task<IEnumerable<string>> FetchFilesInDirectoryAsync(string path)
        {
            IEnumerable<string> trackNames = new List<string>();

            var exists = await DirectoryExistsAsync(path);
            if (exists)
            {
				trackNames = Directory.EnumerateFiles(this.CreateFullFilePathFromFileName(path));
            }

            return trackNames;
        }

        public Task<IEnumerable<string>> FetchFilesInRootAsync()
        {
            return FetchFilesInDirectoryAsync(CreateFullNativePath(string.Empty, false));
        }

        public Task DeleteAsync(string saveName)
        {
            this.Delete(saveName);
            return Task.FromResult(0);
        }

        public Task<bool> ExistsAsync(string saveName)
        {
            return Task.FromResult(Exists(saveName));
        }

        public async Task MoveFile(string path, string destinationPath, bool encrypt = false)
        {
            // Both streams are disposed before the source is deleted, so the encrypted copy is
            // complete and the source is no longer open.
            if (encrypt)
            {
                using (var inputStream = await ReadFileStreamAsync(path))
                using (var outputStream = await CreateFileWriteStreamAsync(destinationPath))
                {
                    _encryptor.PartEncryptStream(inputStream, outputStream);
                }

	            File.Delete(this.CreateFullFilePathFromFileName(path));
            }
            else
            {
                // File.Move throws if the destination exists, so an existing destination is
                // deleted first.
                var destinationFileExists = await ExistsAsync(destinationPath);
                if (destinationFileExists)
                {
                    File.Delete(this.CreateFullFilePathFromFileName(destinationPath));
                }

	            File.Move(this.CreateFullFilePathFromFileName(path), this.CreateFullFilePathFromFileName(destinationPath));
            }
        }
    }
}
