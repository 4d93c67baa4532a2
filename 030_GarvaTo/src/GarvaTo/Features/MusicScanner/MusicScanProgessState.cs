/*
 * Stages of a music scan, from Not through Indeterminate, Scanning and Sending to Completed.
 */
namespace GarvaTo.Features.MusicScanner
{
	public enum MusicScanProgessState
	{
		Not,
		Indeterminate,
		Scanning,
		Sending,
		Completed
	}
}
