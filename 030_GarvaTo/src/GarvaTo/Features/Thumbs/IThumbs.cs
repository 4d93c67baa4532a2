/*
 * Holds the current thumb state and its visibility, with Up, Down and Reset changing it and events
 * reporting changes and skips.
 */
using System;

namespace GarvaTo.Features.Thumbs
{
	public interface IThumbs
	{
		ThumbState ThumbState { get; }

		bool ShowThumbs { get; }

		void Up();

		void Down();

		void Reset();

		event EventHandler<ThumbsEventArgs> OnThumbChange;

        event EventHandler OnSkip;
	}
}
