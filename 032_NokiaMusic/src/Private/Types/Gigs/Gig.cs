/*
 * Parses one event listing into a Gig. Scalar fields and the venue are read directly, and the
 * providers and performers arrays go through the shared array parser, each with its own item
 * parser. The start time is set last through a local-date helper.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Gigs
{
    public sealed class Gig
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public string Type { get; set; }

        public string GigProvider { get; set; }

        public bool HasTickets { get; set; }

        public bool DateOnly { get; set; }

        public DateTime StartTime { get; set; }

        public Venue Venue { get; set; }

        public IList<Artist> Performers { get; set; }

        public IList<Provider> GigProviders { get; set; }

        internal static Gig FromJToken(JToken item, IMusicClientSettings settings)
        {
            var gig = new Gig
                          {
                              Name = item.Value<string>("name"),
                              Id = item.Value<string>("id"),
                              Type = item.Value<string>("type"),  // GigType
                              GigProvider = item.Value<string>("provider"),
                              HasTickets = item.Value<bool>("hastickets"),
                              DateOnly = item.Value<bool>("dateonly"),
                              Venue = Venue.FromJToken(item.Value<JToken>("venue"))
                          };
            gig.GigProviders =
                new ArrayJsonProcessor().ParseList<Provider>(item.Value<JArray>("providers"), null, Provider.FromJToken,
                                                             settings);

            gig.Performers =
                new ArrayJsonProcessor().ParseList<Artist>(item.Value<JArray>("performers"), null, Artist.FromJTokenPerformer,
                                                           settings);

            DateTime startTime;
            // When "starttime" is missing or does not parse, StartTime stays at the default
            // DateTime value.
            if (item.TryParseLocalDateValue("starttime", out startTime))
            {
                gig.StartTime = startTime;
            }

            return gig;
        }
    }
}
