/*
 * Decides whether two user events count as the same for the engine's duplicate check, comparing
 * fields one by one and returning false at the first difference. String fields use ordinal,
 * case-sensitive equality. Entity, Location, Mix and Product count as equal when both are null,
 * differ when only one is null, and otherwise compare only their id or their coordinates. The
 * snapshot and variant dictionaries are compared with the DictionaryEqual extension.
 */
using System.Collections.Generic;
using GarvaTo.Features.Extensions;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics
{
    public class UserEventEqualityComparer : IEqualityComparer<UserEvent>
    {
        /// <summary>
        /// The engine calls this through Enumerable.Contains with a comparer, which scans the queue
        /// and calls Equals for each queued event; GetHashCode plays no part there.
        /// </summary>
        public bool Equals(UserEvent x, UserEvent y)
        {
            if (x.Action != y.Action)
            {
                return false;
            }
            if (x.Activity != y.Activity)
            {
                return false;
            }
            if (x.AdId != y.AdId)
            {
                return false;
            }
            if (x.AdType != y.AdType)
            {
                return false;
            }
            if (x.AffiliateId != y.AffiliateId)
            {
                return false;
            }
            if (x.AudioQuality != y.AudioQuality)
            {
                return false;
            }
            if (x.Client != y.Client)
            {
                return false;
            }
            if (x.ClientType != y.ClientType)
            {
                return false;
            }
            if (x.ClientVersion != y.ClientVersion)
            {
                return false;
            }
            if (x.Connection != y.Connection)
            {
                return false;
            }
            // DateTime inequality compares ticks only, so two times with the same ticks but a
            // different Kind count as equal.
            if (x.DateTime != y.DateTime)
            {
                return false;
            }
            if (x.DeviceId != y.DeviceId)
            {
                return false;
            }
            if (x.DeviceModel != y.DeviceModel)
            {
                return false;
            }
            if (x.ElapsedTime != y.ElapsedTime)
            {
                return false;
            }
            if (x.Email != y.Email)
            {
                return false;
            }
            // The outer test skips the block when both are null. Example: one event with Entity id
            // "a" and one without an entity differ, while two entities with the same id count as
            // equal, whatever their other fields.
            if (x.Entity != null || y.Entity != null)
            {
                if (x.Entity == null && y.Entity != null)
                {
                    return false;
                }
                if (x.Entity != null && y.Entity == null)
                {
                    return false;
                }
                if (x.Entity != null && y.Entity != null)
                {
                    if (x.Entity.Id != y.Entity.Id)
                    {
                        return false;
                    }
                }
            }
            if (x.EventPhase != y.EventPhase)
            {
                return false;
            }
            if (x.Id != y.Id)
            {
                return false;
            }
            if (x.Imei != y.Imei)
            {
                return false;
            }
            if (x.Initiator != y.Initiator)
            {
                return false;
            }
            if (x.Location != null || y.Location != null)
            {
                if (x.Location == null && y.Location != null)
                {
                    return false;
                }
                if (x.Location != null && y.Location == null)
                {
                    return false;
                }
                if (x.Location != null && y.Location != null)
                {
                    // Latitude and longitude are compared exactly, with no tolerance.
                    if (x.Location.Latitude != y.Location.Latitude
                        || x.Location.Longitude != y.Location.Longitude)
                    {
                        return false;
                    }
                }
            }

            if (x.LinkId != y.LinkId)
            {
                return false;
            }
            if (x.Manufacturer != y.Manufacturer)
            {
                return false;
            }
            if (x.Mcc != y.Mcc)
            {
                return false;
            }
            if (x.Mix != null || y.Mix != null)
            {
                if (x.Mix == null && y.Mix != null)
                {
                    return false;
                }
                if (x.Mix != null && y.Mix == null)
                {
                    return false;
                }
                if (x.Mix != null && y.Mix != null)
                {
                    if (x.Mix.Id != y.Mix.Id)
                    {
                        return false;
                    }
                }
            }
            if (x.Mnc != y.Mnc)
            {
                return false;
            }
            if (x.NavigatePage != y.NavigatePage)
            {
                return false;
            }
            if (x.NavigateSubPage != y.NavigateSubPage)
            {
                return false;
            }
            if (x.NavigateUri != y.NavigateUri)
            {
                return false;
            }
            if (x.OSversion != y.OSversion)
            {
                return false;
            }
            // Offset is nullable, so null equals null, but null and 0 differ. After validation,
            // invalid Track offsets have already become 0.
            if (x.Offset != y.Offset)
            {
                return false;
            }
            if (x.PlaySessionId != y.PlaySessionId)
            {
                return false;
            }
            if (x.Priority != y.Priority)
            {
                return false;
            }
            if (x.Product != null || y.Product != null)
            {
                if (x.Product == null && y.Product != null)
                {
                    return false;
                }
                if (x.Product != null && y.Product == null)
                {
                    return false;
                }
                if (x.Product != null && y.Product != null)
                {
                    if (x.Product.Id != y.Product.Id)
                    {
                        return false;
                    }
                }
            }
            if (x.ReferrerUri != y.ReferrerUri)
            {
                return false;
            }
            if (x.Score != y.Score)
            {
                return false;
            }
            if (x.SessionId != y.SessionId)
            {
                return false;
            }
            // The dictionaries go through an extension method, not !=, which would compare
            // references only.
            if (!x.SnapshotValues.DictionaryEqual(y.SnapshotValues))
            {
                return false;
            }
            if (x.SourceControl != y.SourceControl)
            {
                return false;
            }
            if (x.SourcePage != y.SourcePage)
            {
                return false;
            }
            if (x.SourceSubPage != y.SourceSubPage)
            {
                return false;
            }
            if (x.SourceTag != y.SourceTag)
            {
                return false;
            }
            if (x.SourceUri != y.SourceUri)
            {
                return false;
            }
            if (x.StartContext != y.StartContext)
            {
                return false;
            }
            if (x.Target != y.Target)
            {
                return false;
            }
            if (x.Territory != y.Territory)
            {
                return false;
            }
            if (x.TimingContext != y.TimingContext)
            {
                return false;
            }
            if (x.UserComment != y.UserComment)
            {
                return false;
            }
            if (x.UserId != y.UserId)
            {
                return false;
            }
            if (!x.Variants.DictionaryEqual(y.Variants))
            {
                return false;
            }
            if (x.Visibility != y.Visibility)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the lower-cased ToString text, so the result depends on how UserEvent formats
        /// itself.
        /// </summary>
        public int GetHashCode(UserEvent obj)
        {
            return obj.ToString().ToLower().GetHashCode();
        }
    }
}
