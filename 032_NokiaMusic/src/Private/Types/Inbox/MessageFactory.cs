/*
 * Turns one inbox JSON item into an InboxMessage or one of its subtypes. ParseJToken first builds
 * the common message: id, date, read flag, title, body, artist source, links and thumbnails. It
 * then reads the subject's type, and for an event, a list of events or a release it wraps that
 * base message in the matching subclass with the extra subject fields. An exception anywhere
 * inside the try, such as one from a missing or malformed id, is returned as an ErrorInboxMessage
 * holding the exception's message and stack trace instead of being propagated.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Inbox
{
    public static class MessageFactory
    {
        /// <summary>
        /// These are the thumbnail keys read from "thumbnails"; each thumbnail is stored under the
        /// same size string.
        /// </summary>
        private static readonly string[] ThumbSizes = new[] {"50x50", "100x100", "200x200", "320x320"};

        internal static InboxMessage ParseJToken(JToken token, IMusicClientSettings settings)
        {
            try
            {
                // The base message is built before the type switch because each subtype is
                // constructed from it.
                var message = BuildDefaultMessage(token, settings);

                switch (DetermineType(token))
                {
                    case InboxMessageType.Gig:
                        return BuildGig(token, message);
                    case InboxMessageType.Gigs:
                        return BuildGigs(token, message);
                    case InboxMessageType.Release:
                        return BuildRelease(token, message, settings);
                    default:
                        return message;
                }
            }
            catch (Exception e)
            {
                return new ErrorInboxMessage(e.Message, e.StackTrace);
            }
        }

        private static InboxMessageType DetermineType(JToken token)
        {
            {
                // Without a subject, or with an unrecognized subject type, the type is Unknown and
                // ParseJToken returns the base message as it is.
                var subject = token.SelectToken("subject");
                if (subject != null)
                {
                    switch (subject.Value<string>("type"))
                    {
                        case "event":
                            return InboxMessageType.Gig;
                        case "events":
                            return InboxMessageType.Gigs;
                        case "musiccollection":
                            return InboxMessageType.Release;
                    }
                }
                return InboxMessageType.Unknown;
            }
        }


        private static InboxMessage BuildGigs(JToken token, InboxMessage message)
        {
            return new GigsInboxMessage(message);
        }

        private static InboxMessage BuildGig(JToken token, InboxMessage message)
        {
            // The subject is non-null here, because this path runs only after DetermineType found
            // a subject of type "event".
            var subject = token.SelectToken("subject");

            return new GigInboxMessage(message)
                       {
                           StartTime = subject.Value<DateTime>("starttime"),
                           HasTickets = subject.Value<bool>("hastickets"),
                           EventName = subject.Value<string>("name")
                       };
        }

        private static InboxMessage BuildRelease(JToken token, InboxMessage basicMessage, IMusicClientSettings settings)
        {
            var subject = token.Value<JToken>("subject");

            return new ReleaseInboxMessage(basicMessage)
                       {
                           Release = Product.FromJToken(subject, settings)
                       };
        }

        private static InboxMessage BuildDefaultMessage(JToken token, IMusicClientSettings settings)
        {
            var messageItem = token.Value<JToken>("message");

            // new Guid throws on a missing or malformed id, and ParseJToken turns that into an
            // ErrorInboxMessage. Without a "message" object, the title and body are empty strings
            // rather than null.
            var message = new InboxMessage
                              {
                                  Id = new Guid(token.Value<string>("id")),
                                  Date = token.Value<DateTime>("datetime"),
                                  Read = token.Value<bool>("read"),
                                  TitleText = messageItem == null ? string.Empty : messageItem.Value<string>("title"),
                                  BodyText = messageItem == null ? string.Empty : messageItem.Value<string>("body"),
                              };

            // The source is examined only when a "message" object exists, and only a source of
            // type "musicartist" becomes the message's Source.
            var artistSource = messageItem == null ? null : token.Value<JToken>("source");
            var sourceType = artistSource == null ? string.Empty : artistSource.Value<string>("type");
            if (sourceType == "musicartist")
            {
                message.Source = Artist.FromJToken(artistSource, settings);
            }

            ParseLinks(token, message);
            message.Thumbnails = ParseThumbnails(token);

            return message;
        }

        private static Dictionary<string, Uri> ParseThumbnails(JToken token)
        {
            var thumbnails = new Dictionary<string, Uri>();
            var thumbs = token.Value<JToken>("thumbnails");

            if (thumbs != null)
            {
                foreach (var size in ThumbSizes)
                {
                    // Sizes missing from the object are skipped, so the dictionary may hold fewer
                    // than four entries. A value that is not a valid URI throws, which ends in an
                    // ErrorInboxMessage.
                    if (thumbs.Value<string>(size) != null)
                    {
                        thumbnails.Add(size, new Uri(thumbs.Value<string>(size)));
                    }
                }
            }

            return thumbnails;
        }

        private static void ParseLinks(JToken token, InboxMessage response)
        {
            var arrayLinks = token.Value<JArray>("links");

            if (arrayLinks != null)
            {
                foreach (var link in arrayLinks)
                {
                    // Relative hrefs are accepted as well as absolute ones.
                    var linkedUri = new Uri(link.Value<string>("href"), UriKind.RelativeOrAbsolute);

                    // Links whose rel is neither the app relation nor the web relation are
                    // ignored. If several links share a rel, the last one wins.
                    if (link.Value<string>("rel") == "http://api.ent.example/rel/app")
                    {
                        response.DeepLink = linkedUri;
                    }
                    else if (link.Value<string>("rel") == "http://api.ent.example/rel/web")
                    {
                        response.WebLink = linkedUri;
                    }
                }
            }
        }
    }
}
