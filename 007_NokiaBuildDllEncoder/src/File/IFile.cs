/*
 * Lets the encoder open input and create output streams.
 */
using System.IO;

namespace Nokia.Build.DllEncoder.File
{
	public interface IFile
	{
		Stream OpenRead(string path);
		Stream Create(string path);
	}
}
