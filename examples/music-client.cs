#:project ../025_NokiaMediaMusicClient/Nokia.Media.MusicClient.csproj
// Runs 032's MusicClient with the phone music app's settings class (025 PhoneFirstPartyClientSettings) against the
// music-service stand-in: searches an artist, lists its products, a mix group's mixes and a product, then asks for a
// product that does not exist. Start the stand-in first (dotnet run --project stubs/MusicService -- 8801), then:
//   MUSIC_API_BASE_URL=http://127.0.0.1:8801 MUSIC_API_CLIENT_TOKEN=local dotnet run examples/music-client.cs
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music;
using Nokia.Utilities.Culture;

if (Environment.GetEnvironmentVariable("MUSIC_API_BASE_URL") == null)
{
    Console.WriteLine("Set MUSIC_API_BASE_URL to the music-service stand-in's address (e.g. http://127.0.0.1:8801).");
    return 1;
}

var settings = new PhoneFirstPartyClientSettings(null, null, null, new ApplicationCulture(new CultureInfo("en-GB")), new ConsoleLogger(), new VersionModel());
var client = new MusicClient(settings);

var artists = await client.SearchArtistsAsync("lantern");
Console.WriteLine("search \"lantern\": " + string.Join(", ", artists.Result.Select(a => a.Id + " " + a.Name)) + " (total " + artists.TotalResults + ")");
var artist = artists.Result.First();

var products = await client.GetArtistProductsAsync(artist.Id, itemsPerPage: 2);
Console.WriteLine("products of " + artist.Id + ", first page of 2: " + string.Join(", ", products.Result.Select(p => p.Id + " " + p.Name)) + " (total " + products.TotalResults + ")");

var mixes = await client.GetMixesAsync("g400");
Console.WriteLine("mixes of group g400: " + string.Join(", ", mixes.Result.Select(m => m.Name)));

var product = await client.GetProductAsync("p200");
Console.WriteLine("product p200: " + product.Result.Name + ", " + product.Result.Tracks.Count + " tracks");

var missing = await client.GetProductAsync("p999");
Console.WriteLine("product p999: succeeded " + missing.Succeeded + ", status " + (int?)missing.StatusCode + ", " + missing.Error?.GetType().Name);
return 0;

sealed class ConsoleLogger : IMusicClientLogger
{
    public void Log(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfoItems) => Console.Error.WriteLine("[log] " + ex.Message);

    public Task LogAsync(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfoItems)
    {
        this.Log(ex, category, fatal, otherInfoItems);
        return Task.CompletedTask;
    }

    public void LogInfo(string message, ClientLogCategory category, string stackTrace = "", params KeyValuePair<string, string>[] otherInfoItems) => Console.Error.WriteLine("[log] " + message);

    public Task LogInfoAsync(string message, ClientLogCategory category, string stackTrace = "", params KeyValuePair<string, string>[] otherInfoItems)
    {
        this.LogInfo(message, category, stackTrace, otherInfoItems);
        return Task.CompletedTask;
    }
}
