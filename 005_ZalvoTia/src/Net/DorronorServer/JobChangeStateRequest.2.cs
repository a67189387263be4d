using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Request body for a job state change; State and Meta can only be set through the constructor.
    /// </summary>
    public class JobChangeStateRequest
    {
        public JobChangeStateRequest()
        {
        }

        public JobChangeStateRequest(JobState state, JobMeta meta)
        {
            State = state;
            Meta = meta;

        }

        [JsonPropertyName("state")]
        public JobState State { get; private set; }

        [JsonPropertyName("meta")]
        public JobMeta Meta { get; private set; }

    }
}
