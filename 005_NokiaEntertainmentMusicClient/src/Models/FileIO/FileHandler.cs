#pragma warning disable 1591

using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Serialisation;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;


namespace Nokia.Entertainment.Music.Client.Models.FileIO
{
	/// <summary>
	/// FileHandler class takes care of reading and writing files from the storage
	/// </summary>
	public sealed class FileHandler : IFileHandler, ISerialiser
	{
		#region Properties

		/// <summary>
		/// Gets reference to local folder of the application
		/// </summary>
		public static StorageFolder Folder { get { return ApplicationData.Current.LocalFolder; } }

		/// <summary>
		/// Injected by the infrastructure
		/// </summary>
		[Inject]
		public IDispatcher Dispatcher { private get; set; }

		#endregion


		/// <summary>
		/// Writes an object to file, overwriting any existing data.
		/// </summary>
		/// <param name="fileName">Unique file name.</param>
		/// <param name="obj">Object to serialise</param>
		/// <returns>Task awaiter.</returns>
		public async Task SaveAsync<T>(string fileName, T obj) where T : class
		{
			using (var stream = new MemoryStream())
			{
				var serializer = new DataContractSerializer(typeof(T));

				serializer.WriteObject(stream, obj);
				// Rewind after serialising; otherwise the copy would start at the end of the
				// buffer and write an empty file.
				stream.Position = 0;
				await this.CopyToAsync(stream.AsInputStream(), fileName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Load (and deserialise) an object from file
		/// </summary>
		/// <param name="fileName">Unique file name.</param>
		/// <returns>Deserialised object. If any errors occur, this will be null.</returns>
		public async Task<T> LoadAsync<T>(string fileName) where T : class
		{
			T result = null;

			try
			{
				var exists = await Folder.FileExists(fileName);

				if (exists)
				{
					var file = await FileHandler.Folder.GetFileAsync(fileName);
					var serializer = new DataContractSerializer(typeof(T));

					using (var stream = await file.OpenStreamForReadAsync().ConfigureAwait(false))
					{
						// An empty file is treated like a missing one and yields null instead of a
						// deserialisation error.
						if (stream.Length > 0)
						{
							await stream.FlushAsync();
							result = (T)serializer.ReadObject(stream);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Every failure, including a corrupt file or a type mismatch, is logged and turned
				// into a null result.
				Logger.Error(this, string.Format("{0}", e));
			}

			return result;
		}

		/// <summary>
		/// Delete a file from storage.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <returns>True if the file was deleted or does not exist, false otherwise. If any errors occur, False will be returned.</returns>
		public async Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
		{
			try
			{
				var exists = await Folder.FileExists(fileName).ConfigureAwait(false);

				if (exists)
				{
					var file = await FileHandler.Folder.GetFileAsync(fileName);
					// The result of TryDeleteAsync is returned as is; a missing file counts as
					// success further down.
					return await file.TryDeleteAsync(StorageDeleteOption.PermanentDelete).ConfigureAwait(false);
				}

				return true;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Checks to see if a file exists.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <returns>True if the file exists, false otherwise. If any errors occur, False will be returned.</returns>
		public async Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
		{
			try
			{
				return await Folder.FileExists(fileName).ConfigureAwait(false);
			}
			catch (Exception) { }

			return false;
		}

		/// <summary>
		/// Writes data from a stream to a file in the application folder.
		/// </summary>
		/// <param name="input">Input stream.</param>
		/// <param name="fileName">File name to write to.</param>
		/// <returns>Awaitable task.</returns>
		public async Task CopyToAsync(IInputStream input, string fileName)
		{
			var exists = await FileHandler.Folder.FileExists(fileName);
			// Existing files are replaced so that shorter data never leaves a tail of older bytes
			// behind.
			var option = exists ? CreationCollisionOption.ReplaceExisting : CreationCollisionOption.OpenIfExists;
			var file = await FileHandler.Folder.CreateFileAsync(fileName, option);

			// The file stream is disposed before the input stream, so the data reaches storage
			// before SaveAsync returns.
			using (var randomAccessStream = await file.OpenAsync(FileAccessMode.ReadWrite))
			using (var outputStream = randomAccessStream.GetOutputStreamAt(0))
			{
				await outputStream.FlushAsync();
				await RandomAccessStream.CopyAsync(input, outputStream);
			}
		}

		/// <summary>
		/// Returns a stream for the given fileName
		/// </summary>
		public async Task<MemoryStream> ReadFromAsync(string fileName)
		{
			MemoryStream resultStream = null;

			try
			{
				var exists = await FileHandler.Folder.FileExists(fileName);

				if (exists)
				{
					var file = await FileHandler.Folder.GetFileAsync(fileName);

					using (var stream = await file.OpenStreamForReadAsync())
					{
						// The file's content is buffered in memory, so the caller owns the
						// returned stream and the file is closed by this point.
						resultStream = new MemoryStream();
						await stream.CopyToAsync(resultStream);
						// Rewind so the caller reads from the start.
						resultStream.Position = 0;
					}
				}
			}
			catch (Exception)
			{
				// On any failure null is returned, as it is for a missing file.
				resultStream = null;
			}

			return resultStream;
		}

		#region ISerialiser Methods
		public T Load<T>(string saveName) where T : class
		{
			// The ISerialiser methods block the calling thread until the asynchronous operation
			// has finished.
			var task = Task.Run(() => LoadAsync<T>(saveName));
			// This call has no effect on the task that is waited on here.
			task.ConfigureAwait(false);
			// A failed task makes Wait throw an AggregateException; LoadAsync catches its own
			// errors and gives null instead.
			task.Wait();

			return task.Result;
		}

		public void Save<T>(string saveName, T data) where T : class
		{
			var task = Task.Run(() => SaveAsync(saveName, data));
			task.ConfigureAwait(false);
			task.Wait();
		}

		public void Delete(string saveName)
		{
			var task = DeleteAsync(saveName);
			// Unlike the other methods, the result is discarded, so the caller cannot tell whether
			// the delete succeeded.
			task.Wait();
		}

		public Boolean Exists(string saveName)
		{
			var task = ExistsAsync(saveName);
			task.ConfigureAwait(false);
			task.Wait();

			return task.Result;
		}
		#endregion
	}
}
