/*
 * Event data that carries one received Announcement to a handler.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class AnnounceEventArgs : EventArgs
{
    public Announcement Announcement { get; }

    public AnnounceEventArgs(Announcement ann)
    {
        this.Announcement = ann;
    }
}
