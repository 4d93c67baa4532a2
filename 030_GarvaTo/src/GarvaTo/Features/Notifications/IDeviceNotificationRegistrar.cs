/*
 * Starts device registration for notifications, and sends a registration id with a control hash
 * asynchronously.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace GarvaTo.Features.Notifications
{
    public interface IDeviceNotificationRegistrar
    {
        void StartDeviceRegistration();
        Task SendDeviceRegistration(string registrationId, int notificationRegistrationControlHash);
    }
}
