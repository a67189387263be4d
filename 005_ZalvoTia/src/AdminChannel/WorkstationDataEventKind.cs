/*
 * IscsiSessions is the sole member, so every default value is it.
 */
namespace ZalvoTia.AdminChannel;

public enum WorkstationDataEventKind
{
    IscsiSessions
}
