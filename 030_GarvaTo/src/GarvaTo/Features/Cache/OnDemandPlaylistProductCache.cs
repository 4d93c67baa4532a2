/*
 * Keeps a list of products in one cache file as JSON and reads it back. Save turns each product
 * into a JSON object, gathers them under an "items" array and passes the text to the serialiser.
 * Load reads that text back and deserialises each array element into a Product. A shared gate lets
 * only one Save or Load run at a time, and Load returns an empty list when no cache file exists.
 */
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarvaTo.Features.Cache;

public class OnDemandPlaylistProductCache : IOnDemandPlaylistProductCache
{
    private const string CacheFile = "OnDemandCache.dat";

    private ISerialiser _serialiser;
    /// <summary>
    /// A count of one makes the gate exclusive; each method releases it in finally, so it reopens
    /// even after an exception.
    /// </summary>
    private SemaphoreSlim _processGate = new SemaphoreSlim(1);

    public OnDemandPlaylistProductCache(ISerialiser serialiser)
    {
        _serialiser = serialiser;
    }

    public async Task Save(IList<Product> products)
    {
        try
        {
            await _processGate.WaitAsync();
            var jsonObject = ConvertToJson(products);
            await _serialiser.SaveAsync(CacheFile, jsonObject.ToString());
        }
        finally
        {
            _processGate.Release();
        }
    }

    public async Task<IList<Product>> Load()
    {
        try
        {
            await _processGate.WaitAsync();

            if (await _serialiser.ExistsAsync(CacheFile, false))
            {
                var data = await _serialiser.LoadAsync<string>(CacheFile);
                return ConvertToProducts(data);
            }
        }
        finally
        {
            _processGate.Release();
        }

        return new List<Product>();
    }

    private IList<Product> ConvertToProducts(string data)
    {
        var jsonObject = JObject.Parse(data);
        var items = jsonObject.Value<JArray>("items");
        var outputProducts = new List<Product>();
        foreach (var item in items)
        {
            outputProducts.Add(JsonConvert.DeserializeObject<Product>(item.ToString()));
        }

        return outputProducts;
    }

    private static JObject ConvertToJson(IList<Product> products)
    {
        var jsonObject = new JObject();
        var productList = new JArray();

        foreach (var product in products)
        {
            // Ignore skips a property that would loop back to an object already being written,
            // rather than throwing.
            var jobject = JObject.Parse(JsonConvert.SerializeObject(product, new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            }));
            productList.Add(jobject);
        }

        jsonObject.Add(new JProperty("items", productList));
        return jsonObject;
    }
}
