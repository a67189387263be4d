/*
 * Carries the printed page count as a public field mapped to pages_printed, zero unless given.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

public class JobMeta
{
    [JsonPropertyName("pages_printed")]
    public int PagesPrinted = 0;

    public JobMeta()
    {
    }

    public JobMeta(int pagesPrinted = 0)
    {
        PagesPrinted = pagesPrinted;
    }
}
