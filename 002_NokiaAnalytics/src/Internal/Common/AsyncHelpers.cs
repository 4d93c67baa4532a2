using System;
using System.Threading.Tasks;

namespace Nokia.Analytics.Internal.Common
{
    /// <summary>
    /// Runs async delegates to completion on the calling thread by pumping their continuations
    /// through a private AsyncContext.
    /// </summary>
    public static class AsyncHelpers
    {
        /// <summary>
        /// Execute's an async Task<T> method which has a void return value synchronously
        /// Usage: AsyncHelpers.RunSync<int>(() => UpdateResultingWebPage());
        /// </summary>
        /// <typeparam name="T">Return Type</typeparam>
        /// <param name="task">Task<T> method to execute</param>
        /// <returns></returns>
        public static T RunSync<T>(Func<Task<T>> task)
        {
            T returnVal = default(T);
            AsyncContext asyncContext = new AsyncContext();

            // While this context is installed, awaits inside task resume by posting back to
            // asyncContext, so they execute inside Run on this thread.
            using (new AsyncContextHelper(asyncContext))
            {
                // Post our operation to the context
                asyncContext.Post(async (d) =>
                {
                    try
                    {
                        returnVal = await task();
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                    finally
                    {
                        // Posted in finally so Run ends whether the task completes or throws.
                        asyncContext.PostOperationCompleted();

                    }
                }, 
                null);

                // Blocks the caller here until the completion action has run.
                asyncContext.Run();
            }

            // Still default(T) if the task never produced a result.
            return returnVal;

        }  // RunSync<T>()

        /// <summary>
        /// Execute's an async Task method which has a void return value synchronously
        /// Usage: AsyncHelpers.RunSync(() => UpdateResultingWebPage());
        /// </summary>
        /// <param name="task">Task method to execute</param>
        public static void RunSync(Func<Task> task)
        {
            AsyncContext asyncContext = new AsyncContext();

            using (new AsyncContextHelper(asyncContext))
            {
                // Post our operation to the context
                asyncContext.Post(async (d) =>
                {
                    try
                    {
                        await task();
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                    finally
                    {
                        asyncContext.PostOperationCompleted();

                    }
                },
                null);

                // Same pumping as the generic overload, with no result to hand back.
                asyncContext.Run();
            }

        }  // RunSync()

    }  // class AsyncHelpers

}  // namespace Nokia.Analytics.Internal.Common
