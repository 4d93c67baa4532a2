#:project ../007_NokiaBuildDllEncoder/Nokia.Build.DllEncoder.csproj
// Runs 007's XorEncoder on a file: encodes it, decodes the result again and shows both.
// Usage: dotnet run examples/xor.cs [file]   (without a file, a small text file is written to the temp folder)
using System;
using System.IO;
using Nokia.Build.DllEncoder;
using Nokia.Build.DllEncoder.File;

var input = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "xor-example.txt");
if (args.Length == 0)
{
    File.WriteAllText(input, "Hello from the XOR encoder example.");
}

var encoder = new XorEncoder(new DiskFile());
encoder.Encode(input, input + ".enc");
encoder.Decode(input + ".enc", input + ".dec");

Console.WriteLine("input:   " + Convert.ToHexString(File.ReadAllBytes(input)));
Console.WriteLine("encoded: " + Convert.ToHexString(File.ReadAllBytes(input + ".enc")));
Console.WriteLine("decoded: " + Convert.ToHexString(File.ReadAllBytes(input + ".dec")));
Console.WriteLine("round trip " + (File.ReadAllText(input) == File.ReadAllText(input + ".dec") ? "ok" : "FAILED"));

/// <summary>IFile over the local file system.</summary>
class DiskFile : IFile
{
    public Stream OpenRead(string path) => File.OpenRead(path);

    public Stream Create(string path) => File.Create(path);
}
