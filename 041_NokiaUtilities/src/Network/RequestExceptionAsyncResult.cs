namespace Nokia.Utilities.Network
{
    #region Using Directives

    using System;
    using System.Threading;

    #endregion

    /// <summary>
    /// A class to get an async result for an ongoing exception.
    /// </summary>
    /// <seealso cref="System.IAsyncResult" />
    public sealed class RequestExceptionAsyncResult : IAsyncResult
    {
        #region Implemented Interfaces

        #region IAsyncResult

        /// <summary>
        /// Gets or sets a user-defined object that qualifies or contains information about an asynchronous operation.
        /// </summary>
        public object AsyncState { get; set; }

        /// <summary>
        /// Gets a <see cref="T:System.Threading.WaitHandle"/> that is used to wait for an asynchronous operation to complete.
        /// </summary>
        /// <returns>
        /// Always null.
        /// </returns>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // There is no handle to wait on. Callers must rely on IsCompleted, which is always
                // true.
                return null;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation completed synchronously.
        /// </summary>
        /// <returns>
        /// Always true.
        /// </returns>
        public bool CompletedSynchronously
        {
            get
            {
                // The operation always counts as already finished on the calling thread.
                // AsyncState is the only data this result carries.
                return true;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation has completed.
        /// </summary>
        /// <returns>
        /// Always true.
        /// </returns>
        public bool IsCompleted
        {
            get
            {
                return true;
            }
        }
        #endregion

        #endregion
    }
}
