using System.IO;

namespace Nokia.Build.DllEncoder
{
	/// <summary>
    ///DLL Ecoding  interface.
	/// </summary>
	public interface IEncoder
	{
		/// <summary>
		/// Decode the specified input to output stream.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		void Decode(Stream input, Stream output);
		/// <summary>
		/// Encode the specified input to output stream.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		void Encode(Stream input, Stream output);

		/// <summary>
		/// Decode the specified input to output file.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		void Decode(string input, string output);

		/// <summary>
		/// Encode the specified input to output file.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		void Encode(string input, string output);
	}
}
