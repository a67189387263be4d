/*
 * Carries the printed page count as a public field mapped to pages_printed, zero unless given.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

public class JobMeta
{
    [JsonInclude]
    [JsonPropertyName("pages_printed")]
    public int PagesPrinted = 0;

    public JobMeta()
    {
    }

    /// <summary>
    /// JobMeta, used with job/change_state
    /// </summary>
    /// <param name="pagesPrinted">Parameter is optional and should be used with the &quot;completed&quot; state.
    /// If this parameter is passed in a small array, the cost will be deducted from the user&apos;s wallet.</param>
    public JobMeta(int pagesPrinted = 0)
    {
        PagesPrinted = pagesPrinted;
    }
}
