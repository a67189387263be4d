/*
 * Callback for notifications: supply settings, accept new settings, and receive messages.
 */
namespace ZalvoTia.gRPC.Data {
    public interface INotifyService
    {
        NotificationSettings OnSettingsRequested();
        void OnSettingsReceived(NotificationSettings s);
        void OnNotificationMessage(string message);
    }
}
