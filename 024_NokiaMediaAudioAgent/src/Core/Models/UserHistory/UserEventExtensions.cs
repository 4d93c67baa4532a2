/*
 * Flattens a UserEvent into a new UserHistoryData record. Scalar fields are copied directly, the
 * target becomes a string, and the connection becomes an int. The action is matched by name to
 * UserHistoryActionTypes, ignoring case. Location and product fields are copied only when those
 * objects are present, the product's performer and genre lists shrink to the first entry's name,
 * and a mix is stored in its serialised form.
 */
using System;
using System.Linq;
using Nokia.Music.Types;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Models.UserHistory
{
    public static class UserEventExtensions
    {
        public static UserHistoryData ToUserHistoryData(this UserEvent userEvent)
        {
            var result = new UserHistoryData
            {
                DateTime = userEvent.DateTime,
                Territory = userEvent.Territory,
                Target = userEvent.Target.ToString(),
                Offset = userEvent.Offset,
                PlaySessionId = userEvent.PlaySessionId,
                SessionId = userEvent.SessionId,
                ConnectionType = (int)userEvent.Connection
            };

            // The Start value is overwritten by TryParse. On a failed match result.Action stays
            // unassigned, while a match such as "start" to Start succeeds because case is ignored.
            var action = UserHistoryActionTypes.Start;
            if (Enum.TryParse<UserHistoryActionTypes>(userEvent.Action.ToString(), true, out action))
            {
                result.Action = action;
            }

            if (userEvent.Location != null)
            {
                result.LocLatitude = userEvent.Location.Latitude;
                result.LocLongitude = userEvent.Location.Longitude;
                result.LocAltitude = userEvent.Location.Altitude;
                result.LocCourse = userEvent.Location.Course;
                result.LocSpeed = userEvent.Location.Speed;
                result.LocHorizontalAccuracy = userEvent.Location.HorizontalAccuracy;
                result.LocVerticalAccuracy = userEvent.Location.VerticalAccuracy;
                result.LocTimestamp = userEvent.Location.Timestamp;
            }

            if (userEvent.Product != null)
            {
                result.ProdId = userEvent.Product.Id;
                result.ProdName = userEvent.Product.Name;
                // ProdDuration is set only when the duration has a value, and is otherwise left at
                // its default.
                if (userEvent.Product.Duration != null)
                {
                    result.ProdDuration = userEvent.Product.Duration.Value;
                }

                if (userEvent.Product.Performers != null)
                {
                    // Only the first performer is kept, so [A, B] gives A's name, and an empty
                    // list gives null.
                    result.ProdCreators = userEvent.Product.Performers.Any() ? userEvent.Product.Performers.First().Name : null;
                }

                if (userEvent.Product.Genres != null)
                {
                    result.ProdGenres = userEvent.Product.Genres.Any() ? userEvent.Product.Genres.First().Name : null;
                }

                if (userEvent.Product.TakenFrom != null)
                {
                    result.ProdTakenFrom = userEvent.Product.TakenFrom.Name;
                }
            }

            if (userEvent.Mix != null)
            {
                // The mix is stored as its serialised form rather than as the object.
                result.Mix = userEvent.Mix.Serialise();
            }

            return result;
        }
    }
}
