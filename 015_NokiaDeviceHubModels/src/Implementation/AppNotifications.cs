/*
 * Data holder for one app notification entry.
 */
namespace Nokia.DeviceHub.Models.Implementation
{
    public class AppNotifications : IAppNotifications
    {
        /// <summary>
        /// Name starts empty and IdHash starts as "0", while ImagePath and ProductID stay null
        /// until assigned.
        /// </summary>
        public AppNotifications()
        {
            Name = string.Empty;
            IdHash = "0";
        }

        public string Name
        {
            get;
            set;
        }

        public string IdHash
        {
            get;
            set;
        }

        public string ImagePath
        {
            get;
            set;
        }

        public string ProductID
        {
            get;
            set;
        }
    }
}
