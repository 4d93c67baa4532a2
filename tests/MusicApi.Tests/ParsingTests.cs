using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// Reading each type from the service's JSON.
    /// </summary>
    public sealed class ParsingTests
    {
        [Fact]
        public void ArtistReadsGenresOriginAndThumbnails()
        {
            var artist = Artist.FromJTokenPrivate(JObject.Parse(
                "{'id':'a1','name':'A','country':'GB','genres':[{'id':'rock','name':'Rock'}],"
                + "'origin':{'name':'Leeds','location':{'lat':53.8,'lng':-1.55}},'thumbnails':{'200x200':'http://x/a.png','bad':'x'}}"));

            Assert.Equal("Rock", artist.Genres.Single().Name);
            Assert.Equal(53.8, artist.Origin.Latitude);
            Assert.Equal("http://x/a.png", artist.Thumb200Uri.AbsoluteUri);
            Assert.Null(artist.Thumb50Uri);
        }

        [Fact]
        public void ProductReadsCategoryPerformersAlbumPriceAndSources()
        {
            var product = Product.FromJTokenPrivate(JObject.Parse(
                "{'id':'t1','name':'T','category':'track','duration':200,'streetreleasedate':'2012-03-05',"
                + "'creators':{'performers':[{'id':'a1','name':'A'}]},'takenfrom':{'id':'p1','name':'P','category':{'id':'Album'}},"
                + "'price':{'value':0.99,'currency':'GBP'},'sources':{'standard':'http://x/s.mp3'}}"));

            Assert.Equal(Category.Track, product.Category);
            Assert.Equal("A", product.ArtistName);
            Assert.Equal(Category.Album, product.TakenFrom.Category);
            Assert.Equal(0.99, product.Price.Value);
            Assert.Equal(200, product.Duration);
            Assert.Equal(new DateTime(2012, 3, 5), product.StreetReleaseDate.Value.Date);
            Assert.Equal("http://x/s.mp3", product.StandardSource.AbsoluteUri);
            Assert.Null(product.HighQualitySource);
        }

        [Fact]
        public void MixKeepsSeedsAndOfflineStateThroughSerialise()
        {
            var mix = Mix.FromJTokenPrivate(JObject.Parse(
                "{'id':null,'name':'M','parentaladvisory':true,'seeds':[{'type':'artistid','id':'a1'},{'type':'artistname','name':'B'}]}"));
            mix.IsOffline = true;

            var copy = Mix.Deserialise(mix.Serialise());

            Assert.True(copy.ParentalAdvisory);
            Assert.True(copy.IsOffline);
            Assert.Equal(new[] { SeedType.ArtistId, SeedType.ArtistName }, copy.Seeds.Select(s => s.Type));
            Assert.True(copy.PrivateEquals(mix));
            mix.IsOffline = false;
            Assert.False(copy.PrivateEquals(mix));
        }

        [Fact]
        public void MixGroupReadsFlags()
        {
            var group = MixGroup.FromJTokenPrivate(JObject.Parse("{'id':'g1','name':'G','isfeatured':true}"));

            Assert.True(group.IsFeatured);
            Assert.False(group.IsRecommended);
        }

        [Fact]
        public void SeedCollectionParsesArrayOrObjectAndSkipsUnknownTypes()
        {
            var seeds = SeedCollection.Parse("{'seeds':[{'type':'mixid','id':'m1'},{'type':'weird','id':'x'}]}");

            Assert.Equal(SeedType.MixId, seeds[0].Type);
            Assert.Equal(SeedType.Unknown, seeds[1].Type);
            Assert.Equal(seeds, SeedCollection.Parse(seeds.ToJsonString()));
            Assert.Null(SeedCollection.Parse(""));
        }

        [Fact]
        public void LocationReadsObjectOrText()
        {
            Assert.Equal(new Location(51.5, -0.1), Location.FromJTokenPrivate(new JValue("51.5,-0.1")));
            Assert.Equal("51.5,-0.1", Location.FromJTokenPrivate(JObject.Parse("{'lat':51.5,'lng':-0.1}")).ToString());
            Assert.Null(Location.FromJTokenPrivate(new JValue("nowhere")));
        }
    }
}
