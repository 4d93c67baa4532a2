using System;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.DeviceHub.Common
{
  /// <summary>
  /// Holds one SHA1Managed for its lifetime; after Dispose, ComputeHash returns an empty string.
  /// </summary>
  public class Hasher : IHasher, IDisposable
  {
    private SHA1Managed sha;

    public Hasher()
    {
      sha = new SHA1Managed();
      sha.Initialize();
    }

    /// <summary>
    /// Using standard UTF-8 format of hashable string, this will give
    /// the hash string.
    /// </summary>
    /// <param name="str">UTF-8 string to be hashed</param>
    public string ComputeHash(string str)
    {
      if (this.sha == null)
        return string.Empty;
      byte[] bytes = Encoding.UTF8.GetBytes(str);
      byte[] hashBytes = sha.ComputeHash(bytes);
      string hash = System.BitConverter.ToString(hashBytes);
      // Gives 40 uppercase hex characters, e.g. bytes 0xAB,0x01 become "AB01".
      return hash.Replace("-", string.Empty);
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing && sha != null)
      {
        sha.Clear();
        sha = null;
      }
    }
  } //eof class Hasher
}
