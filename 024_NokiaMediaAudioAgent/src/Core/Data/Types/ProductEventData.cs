/*
 * Persists a UserEvent as a table row, keyed by a database-generated integer Id. The event is
 * stored as JSON text in EventRepresentation, along with the event's time. Event is not a column:
 * its setter serializes into the same field that EventRepresentation uses, and its getter parses
 * that text into a new UserEvent on every read.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    [Table]
    public class ProductEventData : DataTableBase
    {
        #region Private Members

        private int _id;
        private string _event;
        private DateTime _time;
        /// <summary>
        /// A version column that LINQ to SQL compares on update and delete to detect concurrent
        /// changes.
        /// </summary>
        [Column(IsVersion = true)] private Binary _version;
        #endregion

        #region Public Properties

        [Column(CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get { return _id; }
            set { SetIfChanged(ref _id, value, "Id"); }
        }

        public UserEvent Event
        {
            get
            {
                // The text is parsed on every access, so changes to the returned object do not
                // reach the row. Assign Event again to store edits.
                return UserEvent.FromJTokenPrivate(JToken.Parse(this.EventRepresentation), null);
            }
            set
            {
                var jsonEvent = value.ToJToken(false);
                string representation = jsonEvent.ToString();

                SetIfChanged(ref _event, representation, "Event");
            }
        }

        [Column(CanBeNull = false)]
        public string EventRepresentation
        {
            get { return _event; }
            set { SetIfChanged(ref _event, value, "EventRepresentation"); }
        }

        [Column(CanBeNull = false)]
        public DateTime Time
        {
            get { return _time; }
            set { SetIfChanged(ref _time, value, "Time"); }
        }
        #endregion

        #region Constructors
        
        public ProductEventData() { }

        /// <summary>
        /// Sets Event first so the JSON is stored, then copies the event's DateTime into the Time
        /// column.
        /// </summary>
        public ProductEventData(UserEvent userEvent)
        {
            Event = userEvent;
            Time = userEvent.DateTime;
        }
        #endregion
    }
}
