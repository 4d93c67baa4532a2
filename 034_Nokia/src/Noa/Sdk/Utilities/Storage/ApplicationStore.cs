/*
 * Stores named text values either as files in a subfolder of the app's local or roaming data
 * folder, or as credentials in the Windows PasswordVault, with optional encryption through
 * Cryptor. The IStorage methods pick the path from the isSecure flag. A file operation passes
 * through a thin async wrapper into a private worker. The worker takes a shared semaphore, forms
 * the target folder, does the work and records any failure in _lastError instead of throwing. The
 * caller blocks on that task, then maps _lastError to a NoaErrorPrivate, clears it and throws
 * NoaInternalException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Security.Credentials;
using Windows.Storage;
using Windows.Storage.Streams;
using Nokia.Noa.Sdk.Common;

namespace Nokia.Noa.Sdk.Utilities.Storage
{
    /// <summary>
    /// Encapsulates the logic involved in accessing the computer's local or roaming data using the application data folder
    /// in Windows Phone and Windows.
    /// </summary>
    internal class ApplicationStore : IStorage, IDisposable
    {
        /// <summary>
        /// Cached folder that file operations run against; FormTargetLocation sets it, and
        /// re-resolves it until its path ends with the subfolder name.
        /// </summary>
        private StorageFolder _targetFolder;
        /// <summary>
        /// Chooses the base folder: CurrentUser maps to the local data folder, and every other
        /// value maps to the roaming folder.
        /// </summary>
        private Permissions _accessLevel;
        /// <summary>
        /// Serialises the private file workers; each one calls WaitOne on entry and Release just
        /// before returning.
        /// </summary>
        private Semaphore _storeSemaphore;

        /// <summary>
        /// Failure categories recorded by the file workers; ConvertApplicationStoreErrorToNoaError
        /// maps each one to a NoaErrorPrivate value.
        /// </summary>
        private enum ApplicationStoreErrorState
        {
            /// <summary>
            /// Zero is also the field default, so a new instance starts with no error recorded.
            /// </summary>
            NoError = 0,
            GenericDiskIOError,
            InsufficientDiskSpace,
            DiskAccessDenied,
        }

        /// <summary>
        /// Shared result slot between the private workers and the IStorage methods. Each worker
        /// resets it through FormTargetLocation, and the public method that reads it clears it
        /// before throwing.
        /// </summary>
        ApplicationStoreErrorState _lastError;

        /// <summary>
        /// Only stores the permission here; the folder is not resolved until the first file
        /// operation calls InitializeStore.
        /// </summary>
        internal ApplicationStore(Permissions permission)
        {
            _accessLevel = permission;
            // Opening the existing named semaphore first means all instances share one lock
            // instead of each creating its own; the counts (1, 1) make it a mutual-exclusion lock.
            // Named semaphores exist only on Windows; elsewhere each store instance locks on its own.
            try
            {
                // TryOpenExisting and the named constructor throw PlatformNotSupportedException
                // where named semaphores are unavailable, which sends control to the unnamed
                // fallback.
                if (!Semaphore.TryOpenExisting("nokia_noa_local_store", out _storeSemaphore))
                    _storeSemaphore = new Semaphore(1, 1, "nokia_noa_local_store");
            }
            catch (PlatformNotSupportedException)
            {
                _storeSemaphore = new Semaphore(1, 1);
            }
        }

        /// <summary>
        /// Returns the stored text, or an empty string when nothing is found. With decrypt set, a
        /// non-empty value is passed through Cryptor.Decrypt before it is returned.
        /// </summary>
        string IStorage.Read(string filename, bool isSecure, bool decrypt)
        {
            string content = string.Empty;

            if (isSecure == false)
            {
                // Blocks on the async read; ReadPrivate reports failures only through _lastError,
                // so that field must be checked right after the task completes.
                content = ReadAsync(filename).Result;
                // Any recorded failure becomes an exception here, so a missing file (empty
                // content, no error) is not treated as a failure.
                if (_lastError != ApplicationStoreErrorState.NoError)
                {
                    NoaErrorPrivate error = ConvertApplicationStoreErrorToNoaError(_lastError);
                    // Clear the error otherwise subsequent NoA code encounters error.
                    ClearLastError();
                    throw new NoaInternalException(error);
                }
            }
            else
            {
                // Every vault failure is swallowed, including a missing credential, so the secure
                // path yields an empty string rather than throwing.
                try
                {
                    var vault = new PasswordVault();
                    // The file name serves as the vault resource, under a fixed user name shared
                    // by every secure entry in this class.
                    PasswordCredential retrievedCredentials = vault.Retrieve(filename, "NoAUser");
                    content = retrievedCredentials.Password;
                }
                catch { }
            }

            // Empty content skips decryption, so an absent value comes back as an empty string
            // rather than as a decryption error.
            if (decrypt && !string.IsNullOrEmpty(content))
            {
                try
                {
                    content = Cryptor.Decrypt(content);
                }
                catch (Exception ex)
                {
                    // Failures are classified by message text: a message containing the phrase
                    // becomes InsufficientDiskSpace, and anything else becomes GenericIOError.
                    if (ex.Message.Contains("not enough space"))
                    {
                        throw new NoaInternalException(NoaErrorPrivate.InsufficientDiskSpace);
                    }
                    else
                    {
                        throw new NoaInternalException(NoaErrorPrivate.GenericIOError);
                    }
                }
            }
            return content;
        }

        /// <summary>
        /// Encrypts first when asked, so the file or vault always receives the already-encrypted
        /// text. The secure path also records a second credential, keyed by a hash of a device
        /// resource, whose password is the reversed file name.
        /// </summary>
        void IStorage.Write(string filename, string contents, bool isSecure, bool encrypt)
        {
            string newContents = contents;
            // Null or empty contents are written unencrypted, which matches the Read path skipping
            // decryption for empty values.
            if (encrypt && !string.IsNullOrEmpty(newContents))
            {
                try
                {
                    newContents = Cryptor.Encrypt(newContents);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("not enough space"))
                    {
                        throw new NoaInternalException(NoaErrorPrivate.InsufficientDiskSpace);
                    }
                    else
                    {
                        throw new NoaInternalException(NoaErrorPrivate.GenericIOError);
                    }
                }
            }

            if (isSecure == false)
            {
                // Blocks on the write. WritePrivate's success flag is not surfaced; failure is
                // detected only through _lastError below.
                WriteAsync(filename, newContents).Wait();
                if (_lastError != ApplicationStoreErrorState.NoError)
                {
                    NoaErrorPrivate error = ConvertApplicationStoreErrorToNoaError(_lastError);
                    // Clear the error otherwise subsequent NoA code encounters error.
                    ClearLastError();
                    throw new NoaInternalException(error);
                }
            }
            else
            {
                // Write to PasswordVault.
                var vault = new PasswordVault();
                // The vault holds one credential per resource and user pair, so the old one is
                // removed before adding. A failed lookup, such as no existing entry, is ignored.
                try
                {
                    // Remove the existing credential.
                    PasswordCredential retrievedCredentials = vault.Retrieve(filename, "NoAUser");
                    if (retrievedCredentials != null)
                        vault.Remove(retrievedCredentials);
                }
                catch {}
                
                // Failures in this block, including a missing device resource credential, are
                // mapped to disk-space or generic IO errors by their message text.
                try
                {
                    // Add the new credential.
                    PasswordCredential newCredentials = new PasswordCredential(
                        filename, "NoAUser", newContents);
                    vault.Add(newCredentials);

                    // Retrieve device Id as the hash of the stored device resource.
                    PasswordCredential pc = vault.Retrieve("NoAResource", "NoAUser");
                    // Reads the stored device resource credential and hashes its password bytes as
                    // UTF-8 with SHA1 to form the resource key for the extra entry.
                    string deviceId = NoaUtility.GenerateHash(Encoding.UTF8.GetBytes(pc.Password), "SHA1");
                    
                    // Add a credential keyed by the device id. The password contains the file name.
                    PasswordCredential newLocalCredentials = new PasswordCredential(
                            deviceId, "NoAUser", Mangle(filename));
                    // Stores the file name reversed by Mangle; for example, "abc" is stored as
                    // "cba".
                    vault.Add(newLocalCredentials);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("not enough space"))
                    {
                        throw new NoaInternalException(NoaErrorPrivate.InsufficientDiskSpace);
                    }
                    else
                    {
                        throw new NoaInternalException(NoaErrorPrivate.GenericIOError);
                    }
                }
            }

                
        }

        /// <summary>
        /// File path: the result comes from DeletePrivate, and failures throw. Vault path: only the
        /// credential under the file name is removed, and any vault exception yields false instead
        /// of throwing.
        /// </summary>
        bool IStorage.Delete(string filename, bool isSecure)
        {
            if (isSecure == false)
            {
                // Blocks on the delete; a missing file still reports true, because DeletePrivate
                // creates it before deleting it.
                bool status = DeleteAsync(filename).Result;
                if (_lastError != ApplicationStoreErrorState.NoError)
                {
                    NoaErrorPrivate error = ConvertApplicationStoreErrorToNoaError(_lastError);
                    // Clear the error otherwise subsequent NoA code encounters error.
                    ClearLastError(); 
                    throw new NoaInternalException(error);
                }
                return status;
            }
            else
            {
                try
                {
                    var vault = new PasswordVault();
                    PasswordCredential credentials = vault.Retrieve(filename, "NoAUser");
                    if (credentials != null)
                    {
                        vault.Remove(credentials);
                    }
                }
                catch
                {
                    // A missing credential makes Retrieve throw, so deleting an absent secure
                    // entry returns false.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// File path: missing files report false and other failures throw. Vault path: any
        /// exception, including a missing credential, reports false.
        /// </summary>
        bool IStorage.FileExists(string filename, bool isSecure)
        {
            if (isSecure == false)
            {
                // Blocks on the lookup; only a recorded error throws, so a missing file simply
                // returns false.
                bool exists = FileExistsPrivate(filename).Result;
                if (_lastError != ApplicationStoreErrorState.NoError)
                {
                    NoaErrorPrivate error = ConvertApplicationStoreErrorToNoaError(_lastError);
                    // Clear the error otherwise subsequent NoA code encounters error.
                    ClearLastError();
                    throw new NoaInternalException(error);
                }
                return exists;
            }
            else
            {
                bool exists = false;

                try
                {
                    var vault = new PasswordVault();
                    PasswordCredential credentials = vault.Retrieve(filename, "NoAUser");

                    if (credentials != null)
                    {
                        exists = true;
                    }
                }
                catch { }

                return exists;
            }
        }

        /// <summary>
        /// Resolves _targetFolder to a fixed subfolder of the local or roaming data folder,
        /// creating it if needed. It never throws; instead it leaves the outcome in _lastError for
        /// the caller to check.
        /// </summary>
        async private Task FormTargetLocation()
        {
            try
            {
                // Clearing here makes each worker start from NoError, since every worker calls
                // this through InitializeStore before checking _lastError.
                _lastError = ApplicationStoreErrorState.NoError;
                // if already set to the application store, do not try to
                // reset the target folder.
                if (_targetFolder == null || (!_targetFolder.Path.EndsWith("NokiaAccount")))
                {
                    // Current user uses the local folder, otherwise the roaming folder.
                    if (this._accessLevel == Permissions.CurrentUser)
                        _targetFolder = Windows.Storage.ApplicationData.Current.LocalFolder;
                    else
                        _targetFolder = Windows.Storage.ApplicationData.Current.RoamingFolder;

                    // The inner handlers classify failures from creating or opening the subfolder.
                    // The outer ones catch anything thrown while reading the folder path or the
                    // ApplicationData folders.
                    try
                    {
                        // OpenIfExists reuses an existing subfolder, so repeated calls neither
                        // fail nor replace its contents.
                        _targetFolder = await _targetFolder.CreateFolderAsync("NokiaAccount",
                            CreationCollisionOption.OpenIfExists).AsTask().ConfigureAwait(false);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                        // We cannot perform this folder operation.
                        // May be due to invalid credentials or password protected.
                        // So, dont do anything at this point.
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        // Every COMException is recorded as insufficient disk space, whatever its
                        // HResult.
                        _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                        // We cannot perform this folder operation.
                        // May be due to invalid credentials or password protected.
                        // So, dont do anything at this point.
                    }
                    catch (Exception ex)
                    {
                        var isLowDiskSpaceError = false;
                        // The exact type test means IOException subclasses, such as
                        // FileNotFoundException, fall through to GenericDiskIOError.
                        if (ex.GetType() == typeof(IOException))
                        {
                            Exception sqlException = ex as IOException;
                            // Walks to the innermost inner exception, because only its HResult is
                            // compared.
                            while (sqlException.InnerException != null)
                            {
                                sqlException = sqlException.InnerException;
                            }
                            if (sqlException.HResult == -2147024784)
                            {
                                isLowDiskSpaceError = true;
                                _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                            }
                        }

                        // Anything not matched above, including an IOException whose innermost
                        // HResult differs, is recorded as a generic IO error.
                        if (!isLowDiskSpaceError)
                        {
                            _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                // We cannot perform this folder operation.
                // May be due to invalid credentials or password protected.
                // So, dont do anything at this point.
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                // We cannot perform this folder operation.
                // May be due to invalid credentials or password protected.
                // So, dont do anything at this point.
            }
            catch (Exception ex)
            {
                // The same classification as the inner handler: exact IOException with a matching
                // innermost HResult is a disk-space error; anything else is generic.
                var isLowDiskSpaceError = false;
                if (ex.GetType() == typeof(IOException))
                {
                    Exception sqlException = ex as IOException;
                    while (sqlException.InnerException != null)
                    {
                        sqlException = sqlException.InnerException;
                    }
                    if (sqlException.HResult == -2147024784)
                    {
                        isLowDiskSpaceError = true;
                        _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                    }
                }

                if (!isLowDiskSpaceError)
                {
                    _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                }
            }
        }

        /// <summary>
        /// Wrapper for all the necessary initializations.
        /// </summary>
        async internal Task InitializeStore()
        {
            // Awaited by every private worker while it holds the semaphore, so folder resolution
            // is serialised with the file operation itself.
            await FormTargetLocation().ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the contents of the file.
        /// </summary>
        /// <param name="filename">Name of the file to read.</param>
        /// <returns>File content.</returns>
        async private Task<string> ReadAsync(string filename)
        {
            // Passes ReadPrivate's result through unchanged; failures appear in _lastError, not as
            // a faulted task.
            return await ReadPrivate(filename).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes the contents into the file.
        /// </summary>
        /// <param name="filename">Name of the file to write.</param>
        /// <param name="contents">Contents to write into the file.</param>
        async private Task WriteAsync(string filename, string contents)
        {
            // Any IO failure is recorded by WritePrivate in _lastError rather than thrown.
            await WritePrivate(filename, contents).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="filename">File to be deleted.</param>
        /// <returns>Returns true, if successful. Otherwise, throws exceptions.</returns>
        async private Task<bool> DeleteAsync(string filename)
        {
            // Returns DeletePrivate's flag; it is true only when the delete block ran without an
            // exception.
            return await DeletePrivate(filename).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the file's whole text, or an empty string when the file is missing, the name
        /// refers to a folder, or an error was recorded.
        /// </summary>
        async private Task<string> ReadPrivate(string filename)
        {
            // WaitOne blocks the calling thread, not just the task, while another worker holds the
            // semaphore.
            _storeSemaphore.WaitOne();

            string contents = string.Empty;

            await InitializeStore().ConfigureAwait(false);
            // When the folder could not be formed, the read is skipped and the error from
            // FormTargetLocation stays in place for the caller.
            if (_lastError == ApplicationStoreErrorState.NoError)
            {
                try
                {
                    // TryGetItemAsync returns null for a missing item, so a missing file gives
                    // empty content with no error.
                    IStorageItem iStorageItem = await _targetFolder.TryGetItemAsync(filename).AsTask().ConfigureAwait(false);
                    if (iStorageItem != null)
                    {
                        // The name may match a folder; the cast then yields null and the read is
                        // skipped.
                        StorageFile sourceFile = iStorageItem as StorageFile;
                        if (sourceFile != null)
                        {
                            using (Stream stream = await sourceFile.OpenStreamForReadAsync().ConfigureAwait(false))
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    contents = reader.ReadToEnd();
                                }
                            }
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    // File NOT found means, client wants to create it. 
                    // No need to report any exception.
                }
                catch (UnauthorizedAccessException)
                {
                    // Errors are stored, not rethrown, so control always reaches Release below.
                    _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                }
                catch (Exception ex)
                {
                    // Same classification as in FormTargetLocation: exact IOException with a
                    // matching innermost HResult is a disk-space error, anything else is generic.
                    var isLowDiskSpaceError = false;
                    if (ex.GetType() == typeof(IOException))
                    {
                        Exception sqlException = ex as IOException;
                        while (sqlException.InnerException != null)
                        {
                            sqlException = sqlException.InnerException;
                        }
                        if (sqlException.HResult == -2147024784)
                        {
                            isLowDiskSpaceError = true;
                            _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                        }
                    }

                    if (!isLowDiskSpaceError)
                    {
                        _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                    }
                }
            }

            _storeSemaphore.Release();
            return contents;
        }

        /// <summary>
        /// Creates the file if needed and writes the contents. It returns true only when the write
        /// finished, and records failures in _lastError.
        /// </summary>
        async private Task<bool> WritePrivate(string filename, string contents)
        {
            _storeSemaphore.WaitOne();
            bool success = false;

            await InitializeStore().ConfigureAwait(false);
            if (_lastError == ApplicationStoreErrorState.NoError)
            {
                try
                {
                    // Ensures the file exists before a stream is opened on it by name.
                    StorageFile configFile = await _targetFolder.CreateFileAsync(filename,
                        CreationCollisionOption.OpenIfExists).AsTask().ConfigureAwait(false);
                    if (configFile != null)
                    {
                        // Names containing the log-file text keep their existing file when opened;
                        // every other name has its file replaced before writing.
                        CreationCollisionOption collisionSetting = CreationCollisionOption.ReplaceExisting;
                        if (filename.Contains("noa.log"))
                        {
                            collisionSetting = CreationCollisionOption.OpenIfExists;
                        }
                        // Disposing the writer flushes the text into the stream before the stream
                        // is closed.
                        using (Stream stream = await _targetFolder.OpenStreamForWriteAsync(filename, collisionSetting).ConfigureAwait(false))
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                writer.Write(contents);
                            }
                        }
                        success = true;
                    }
                }
                catch (FileNotFoundException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                    // The same error mapping as in the other workers; the semaphore is released
                    // afterwards in every handled case.
                    _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                }
                catch (Exception ex)
                {
                    var isLowDiskSpaceError = false;
                    if (ex.GetType() == typeof(IOException))
                    {
                        Exception sqlException = ex as IOException;
                        while (sqlException.InnerException != null)
                        {
                            sqlException = sqlException.InnerException;
                        }
                        if (sqlException.HResult == -2147024784)
                        {
                            isLowDiskSpaceError = true;
                            _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                        }
                    }

                    if (!isLowDiskSpaceError)
                    {
                        _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                    }
                }
            }

            _storeSemaphore.Release();
            return success;
        }

        /// <summary>
        /// Deletes the file permanently and returns true when no exception occurred; failures are
        /// recorded in _lastError.
        /// </summary>
        async private Task<bool> DeletePrivate(string filename)
        {
            _storeSemaphore.WaitOne();
            bool successful = false;

            await InitializeStore().ConfigureAwait(false);
            if (_lastError == ApplicationStoreErrorState.NoError)
            {
                try
                {
                    // OpenIfExists creates a missing file, so the delete below always has a file
                    // to remove and a missing name still succeeds.
                    StorageFile configFile = await _targetFolder.CreateFileAsync(filename,
                        CreationCollisionOption.OpenIfExists).AsTask().ConfigureAwait(false);
                    if (configFile != null)
                    {
                        // PermanentDelete removes the file outright rather than moving it to a
                        // recycle location.
                        await configFile.DeleteAsync(StorageDeleteOption.PermanentDelete).AsTask().ConfigureAwait(false);
                    }
                    successful = true;
                }
                catch (FileNotFoundException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                    // The same error mapping as in ReadPrivate; _lastError carries the category
                    // back to IStorage.Delete.
                    _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                }
                catch (Exception ex)
                {
                    var isLowDiskSpaceError = false;
                    if (ex.GetType() == typeof(IOException))
                    {
                        Exception sqlException = ex as IOException;
                        while (sqlException.InnerException != null)
                        {
                            sqlException = sqlException.InnerException;
                        }
                        if (sqlException.HResult == -2147024784)
                        {
                            isLowDiskSpaceError = true;
                            _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                        }
                    }

                    if (!isLowDiskSpaceError)
                    {
                        _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                    }
                }
            }

            _storeSemaphore.Release();
            return successful;
        }

        /// <summary>
        /// Returns whether the name resolves to a file. A missing file gives false without an
        /// error; other failures are recorded in _lastError.
        /// </summary>
        async private Task<bool> FileExistsPrivate(string filename)
        {
            _storeSemaphore.WaitOne();
            bool exists = false;

            await InitializeStore().ConfigureAwait(false);
            if (_lastError == ApplicationStoreErrorState.NoError)
            {
                try
                {
                    // GetFileAsync throws FileNotFoundException for a missing file, which the
                    // handler below turns into false.
                    StorageFile configFile = await _targetFolder.GetFileAsync(filename).AsTask().ConfigureAwait(false);
                    if (configFile != null)
                    {
                        exists = true;
                    }
                }
                catch (FileNotFoundException)
                {
                    // File NOT found. Just return result as false.
                    exists = false;
                }
                catch (UnauthorizedAccessException)
                {
                    // The same error mapping as in the other workers, so IStorage.FileExists
                    // throws for these cases instead of returning false.
                    _lastError = ApplicationStoreErrorState.DiskAccessDenied;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                }
                catch (Exception ex)
                {
                    var isLowDiskSpaceError = false;
                    if (ex.GetType() == typeof(IOException))
                    {
                        Exception sqlException = ex as IOException;
                        while (sqlException.InnerException != null)
                        {
                            sqlException = sqlException.InnerException;
                        }
                        if (sqlException.HResult == -2147024784)
                        {
                            isLowDiskSpaceError = true;
                            _lastError = ApplicationStoreErrorState.InsufficientDiskSpace;
                        }
                    }

                    if (!isLowDiskSpaceError)
                    {
                        _lastError = ApplicationStoreErrorState.GenericDiskIOError;
                    }
                }
            }

            _storeSemaphore.Release();
            return exists;
        }

        /// <summary>
        /// Maps each store error one-to-one onto the NoaErrorPrivate value of the same meaning; an
        /// unlisted value falls back to Ok.
        /// </summary>
        private NoaErrorPrivate ConvertApplicationStoreErrorToNoaError(ApplicationStoreErrorState error)
        {
            NoaErrorPrivate nError = NoaErrorPrivate.Ok;

            switch (error)
            {
                case ApplicationStoreErrorState.NoError:
                    nError = NoaErrorPrivate.Ok;
                    break;
                case ApplicationStoreErrorState.GenericDiskIOError:
                    nError = NoaErrorPrivate.GenericIOError;
                    break;
                case ApplicationStoreErrorState.InsufficientDiskSpace:
                    nError = NoaErrorPrivate.InsufficientDiskSpace;
                    break;
                case ApplicationStoreErrorState.DiskAccessDenied:
                    nError = NoaErrorPrivate.DiskAccessDenied;
                    break;
            }

            return nError;
        }

        /// <summary>
        /// Called before throwing, so the next operation on this instance does not see a stale
        /// error.
        /// </summary>
        private void ClearLastError()
        {
            _lastError = ApplicationStoreErrorState.NoError;
        }

        /// <summary>
        /// Reverses the characters; used only for the password of the device-keyed vault entry.
        /// </summary>
        private string Mangle(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Closes this instance's semaphore handle; the named semaphore persists while other
        /// handles to it remain open.
        /// </summary>
        public void Dispose()
        {
            _storeSemaphore.Dispose();
        }
    }
}
