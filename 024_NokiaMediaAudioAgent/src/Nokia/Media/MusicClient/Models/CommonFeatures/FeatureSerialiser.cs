/*
 * Adapts the utilities serialiser to the feature-facing ISerialiser interface. Each synchronous
 * operation swallows exceptions: a failed load returns null, a failed exists check or delete
 * returns false, and a failed save simply does nothing. The isExternalStorage flags are accepted
 * but ignored. The async variants run the synchronous versions on the thread pool, and most of
 * them pass the result through a TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Serialisation;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public sealed class FeatureSerialiser : ISerialiser
    {
        private readonly Utilities.Serialisation.ISerialiser _serialiser;

        public FeatureSerialiser(Utilities.Serialisation.ISerialiser serialiser)
        {
            _serialiser = serialiser;
        }

        /// <summary>
        /// The success result of DoDelete is discarded, so a failed delete is silent here.
        /// </summary>
        public void Delete(string featureId, bool isExternalStorage = false)
        {
            DoDelete(featureId);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            var wrapper = new TaskCompletionSource<bool>();

            // The task is started but not awaited; the returned task completes when the delete
            // finishes. DoDelete cannot throw, so the completion source always receives a result.
            Task.Run(
                () =>
                    wrapper.TrySetResult(DoDelete(fileName)));

            return wrapper.Task;
        }

        /// <summary>
        /// An exception from the underlying check is reported as false, so "not found" and "could
        /// not check" look the same to callers.
        /// </summary>
        public bool Exists(string featureId, bool isExternalStorage = false)
        {
            try
            {
                return _serialiser.Exists(featureId);
            }
            catch (Exception)
            {
            }

            return false;
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            var wrapper = new TaskCompletionSource<bool>();

            Task.Run(
                () =>
                    wrapper.TrySetResult(Exists(fileName)));

            return wrapper.Task;
        }

        /// <summary>
        /// The class constraint makes default(T) null, so a load that throws also returns null.
        /// </summary>
        public T Load<T>(string featureId) where T : class
        {
            try
            {
                return _serialiser.Deserialize<T>(featureId);
            }
            catch (Exception)
            {
            }

            return default(T);
        }

        /// <summary>
        /// Because Load never throws, the returned task always completes with either the data or
        /// null.
        /// </summary>
        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            var wrapper = new TaskCompletionSource<T>();

            Task.Run(
                () =>
                {
                    return wrapper.TrySetResult(Load<T>(fileName));
                });

            return wrapper.Task;
        }

        /// <summary>
        /// Errors during serialisation are swallowed, so callers get no signal that a save failed.
        /// </summary>
        public void Save<T>(string featureId, T data) where T : class
        {
            try
            {
                _serialiser.Serialise(featureId, data);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the other async methods, this one returns the Task.Run task itself; it completes
        /// once Save returns.
        /// </summary>
        public Task SaveAsync<T>(string featureId, T data) where T : class
        {
            return Task.Run(() => Save(featureId, data));
        }

        /// <summary>
        /// Returns true only when Destroy completes without throwing.
        /// </summary>
        private bool DoDelete(string featureId)
        {
            try
            {
                _serialiser.Destroy(featureId);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
