/*
 * Event data holding an error state, an error code and whether the error is fatal; all three are
 * set only by the constructor.
 */
namespace Nokia.Music.Features.Errors
{
	using System;

	using Nokia.Music.Features.Player;

	public sealed class ErrorServiceEventArgs : EventArgs
	{
		public ErrorServiceEventArgs(ErrorState errorState, string errorCode, bool fatal)
		{
			this.ErrorState = errorState;
			this.Fatal = fatal;
			this.ErrorCode = errorCode;
		}

		public ErrorState ErrorState { get; private set; }

		public bool Fatal { get; private set; }

		public string ErrorCode { get; private set; }
	}
}
