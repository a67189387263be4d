using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
        /// <summary>
        /// Extra job data sent with a state change.
        /// </summary>
        public class JobMeta
        {
            public JobMeta() { }

            /// <summary>
            /// JobMeta, used with job/change_state
            /// </summary>
            /// <param name="pagesPrinted">Parameter is optional and should be used with the &quot;completed&quot; state.
            /// If this parameter is passed in a small array, the cost will be deducted from the user&apos;s wallet.</param>
            public JobMeta(int pagesPrinted = 0)
            {
                PagesPrinted = pagesPrinted;
            }

            /// <summary>
            /// This is a public field rather than a property, so the serializer writes it only when
            /// field serialization is enabled.
            /// </summary>
            [JsonPropertyName("pages_printed")]
            public int PagesPrinted;

        }
}
