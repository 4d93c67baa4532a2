using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Utilities.Exceptions;
using Nokia.Utilities.Serialisation;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>041: objects, JSON and exception logs kept in isolated storage through the Serialiser.</summary>
    public class UtilitiesSerialiserTests
    {
        private readonly Serialiser serialiser = new Serialiser();

        public interface IShape
        {
            string Name { get; set; }
        }

        public enum Mode
        {
            Off,
            Shuffle,
        }

        public sealed class Circle : IShape
        {
            public string Name { get; set; }

            public double Radius { get; set; }
        }

        public sealed class Playlist
        {
            public string Name { get; set; }

            public DateTime Created { get; set; }

            public Uri Link { get; set; }

            public Mode Mode { get; set; }

            public List<string> Tracks { get; set; }

            public Dictionary<string, int> PlayCounts { get; set; }

            public IShape Cover { get; set; }

            public Playlist Next { get; set; }
        }

        private static string NewName(string extension) => "tests-" + Guid.NewGuid().ToString("N") + extension;

        [Fact]
        public void SerialisedObjectGraphReadsBackWithItsRuntimeTypes()
        {
            var file = NewName(".dat");
            var playlist = new Playlist
            {
                Name = "Evening",
                Created = new DateTime(2013, 5, 1, 20, 30, 0, DateTimeKind.Utc),
                Link = new Uri("http://127.0.0.1/mix/1"),
                Mode = Mode.Shuffle,
                Tracks = new List<string> { "a", "b" },
                PlayCounts = new Dictionary<string, int> { { "a", 3 } },
                Cover = new Circle { Name = "round", Radius = 2.5 },
            };
            playlist.Next = playlist;

            serialiser.Serialise(file, playlist);
            var read = serialiser.Deserialize<Playlist>(file);

            Assert.Equal("Evening", read.Name);
            Assert.Equal(playlist.Created, read.Created);
            Assert.Equal(playlist.Link, read.Link);
            Assert.Equal(Mode.Shuffle, read.Mode);
            Assert.Equal(new[] { "a", "b" }, read.Tracks);
            Assert.Equal(3, read.PlayCounts["a"]);
            Assert.Equal(2.5, Assert.IsType<Circle>(read.Cover).Radius);
            Assert.Same(read, read.Next);
            serialiser.Destroy(file);
            Assert.False(serialiser.Exists(file));
        }

        [Fact]
        public void DeserialiseGivesNullForMissingCorruptOrOtherTypedData()
        {
            var file = NewName(".dat");
            Assert.Null(serialiser.Deserialize<Playlist>(file));

            serialiser.CopyTo(new MemoryStream(new byte[] { 1, 2, 3 }), file);
            Assert.Null(serialiser.Deserialize<Playlist>(file));

            serialiser.Serialise(file, "text");
            Assert.Null(serialiser.Deserialize<Playlist>(file));
            Assert.Equal("text", serialiser.Deserialize<string>(file));
            serialiser.Destroy(file);
        }

        [Fact]
        public void JTokenRoundTripsAndFallsBackToSerialisedJsonText()
        {
            var file = NewName(".json");
            serialiser.WriteJToken(file, JObject.Parse("{\"volume\":7}"));
            Assert.Equal(7, serialiser.ReadJToken(file).Value<int>("volume"));

            serialiser.Serialise(file, "{\"volume\":8}");
            Assert.Equal(8, serialiser.ReadJToken(file).Value<int>("volume"));

            Assert.Null(serialiser.ReadJToken(NewName(".json")));
            serialiser.Destroy(file);
        }

        [Fact]
        public async Task WriteLockOnAPathHoldsBackReadersUntilReleased()
        {
            var file = NewName(".dat");
            Task<bool> reader;
            using (SerialiserContext.OpenForWrite(file))
            {
                reader = Task.Run(() => serialiser.Exists(file));
                await Task.Delay(300);
                Assert.False(reader.IsCompleted);

                // Another path is not held back.
                Assert.False(await Task.Run(() => serialiser.Exists(NewName(".dat"))).WaitAsync(TimeSpan.FromSeconds(5)));
            }

            Assert.False(await reader.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public async Task CopiesBetweenTwoPathsInOppositeDirectionsBothFinish()
        {
            var first = NewName(".dat");
            var second = NewName(".dat");
            Action copies(string from, string to) => () =>
            {
                for (var i = 0; i < 5000; i++)
                {
                    using (SerialiserContext.OpenForCopy(from, to))
                    {
                    }
                }
            };

            await Task.WhenAll(Task.Run(copies(first, second)), Task.Run(copies(second, first))).WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void ExceptionLogKeepsTheFiveNewestLogsWithTheirDetails()
        {
            var log = new ExceptionLog(serialiser);
            var first = new DateTime(2999, 1, 1, 0, 0, 0);
            for (var i = 0; i < 7; i++)
            {
                var inner = new InvalidOperationException("inner " + i);
                log.LogException(new ApplicationException("failure " + i, inner), first.AddMinutes(i));
            }

            var logs = log.GetExceptionLogs().ToList();

            Assert.Equal(5, logs.Count);
            Assert.Equal(first.AddMinutes(6), logs[0].TimeOfException);
            Assert.Equal(first.AddMinutes(2), logs[4].TimeOfException);
            var details = log.GetExceptionDetails(logs[0]);
            Assert.Contains("System.ApplicationException - failure 6", details);
            Assert.Contains("INNER EXCEPTION", details);
            Assert.Contains("inner 6", details);
        }
    }
}
