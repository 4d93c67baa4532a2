/*
 * Contract for storing text files by name, with optional encryption-key generation and disposal.
 */
using System;
namespace Nokia.Dormevo.Sdk.Utilities
{
	internal interface IStorage : IDisposable
	{
	    void Write(string filename, string text);

        string Read(string filename);

        void Delete(string filename);

        bool StoreExists(string filename);
       
        void GenerateEncryptionKey(out byte[] key);
    }
}
