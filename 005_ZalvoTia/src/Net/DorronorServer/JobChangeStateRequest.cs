/*
 * Request body pairing a job state with its meta, sent as state and meta; the parameterless
 * constructor starts both at default or null.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Request body for a job state change; State and Meta can only be set through the constructor.
/// </summary>
public class JobChangeStateRequest(JobState state, JobMeta meta)
{
    public JobChangeStateRequest() : this(default!, null!)
    {
    }

    [JsonPropertyName("state")]
    public JobState State { get; private set; } = state;

    [JsonPropertyName("meta")]
    public JobMeta Meta { get; private set; } = meta;
}
