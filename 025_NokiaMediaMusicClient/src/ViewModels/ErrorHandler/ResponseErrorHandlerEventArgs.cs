using System;
using Nokia.Music;

namespace Nokia.Media.MusicClient.ViewModels.ErrorHandler
{
	/// <summary>
	/// Event arguments containing error response information.
	/// </summary>
	/// <typeparam name="T">The type of data wrapped in the response.</typeparam>
	public class ResponseErrorHandlerEventArgs<T> : EventArgs
	{
		/// <summary>
		/// Gets the response that contains error information.
		/// </summary>
		public Response<T> Response { get; private set; }

		/// <summary>
		/// Response is stored as given; null is not checked.
		/// </summary>
		public ResponseErrorHandlerEventArgs(Response<T> response)
		{
			this.Response = response;
		}
	}
}
