using System.IO;
using Nokia.Build.DllEncoder.File;

namespace Nokia.Build.DllEncoder
{
	/// <summary>
    /// Use Xor encoding to store the file
	/// </summary>
	public class XorEncoder : IEncoder
	{
		// Placeholder key; supply the real key bytes.
		private static byte[] xorKey = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
		private IFile fileIO;

		/// <summary>
		/// Initializes a new instance of the <see cref="XorEncoder"/> class.
		/// </summary>
		public XorEncoder(IFile platformFileIO)
		{
			fileIO = platformFileIO;
		}

		#region IEncoder implementation

		/// <summary>
		/// Encode the specified XOR the specified input to outuput file.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		public void Encode(string input, string output)
		{
			DoXor(input, output);
		}

		/// <summary>
		/// Decode the specified XOR the specified input to output file.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="output">Output.</param>
		public void Decode(string input, string output)
		{
			DoXor(input, output);
		}

		public void Encode(Stream input, Stream output)
		{
			DoXor(input, output);
		}

		public void Decode(Stream input, Stream output)
		{
			DoXor(input, output);
		}
		#endregion

		#region Private XOR methods

		private void DoXor(string input, string output)
		{
	        Stream inputStream = fileIO.OpenRead(input);
	        Stream outputStream = fileIO.Create(output);
			DoXor(inputStream, outputStream);
	        outputStream.Dispose();
	        inputStream.Dispose();
		}

		private void DoXor(Stream inputStream, Stream outputStream)
		{
			long inputStreamlength = inputStream.Length;
			int xorIndex = 0;
			int xorKeyLength = xorKey.Length;
            //see http://en.wikipedia.org/wiki/XOR_cipher
			for (int i = 0; i < inputStreamlength; i++)
			{
				int b = inputStream.ReadByte();
				if (b == -1)
				{
					break;
				}
				byte inputByte = (byte)b;
				byte xorbyte = xorKey[xorIndex];
				byte xoredByte = (byte)(inputByte ^ xorbyte);
				outputStream.WriteByte(xoredByte);
				xorIndex++;
				if (xorIndex >= xorKeyLength)
				{
					xorIndex = 0;
				}
			}
            outputStream.Flush();
		}

		#endregion
	}
}
