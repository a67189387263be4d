/*
 * Holds the sound options passed through INotifyService's settings request and receive methods.
 */
namespace ZalvoTia.gRPC.Data {
    public class NotificationSettings
    {
        public int SoundTimeout { get; set; }
        public int SoundVolume { get; set; }
        public string SoundFilename { get; set; } 
    }
}
