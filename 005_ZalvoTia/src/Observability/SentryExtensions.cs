/*
 * Reads the DorronorConfig configuration section once and uses it twice. When a DSN is given, it
 * starts the Sentry SDK with node and workstation tags. It also adds the same identity as
 * attributes to the shared OpenTelemetry resource builder, whether or not Sentry starts. The
 * configuration is returned unchanged so calls can be chained.
 */
using System.Diagnostics;
using ZalvoTia.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using OpenTelemetry.Resources;
using Sentry;

namespace ZalvoTia.Observability
{
    public static class SentryExtensions
    {
        public static IConfiguration AddDorronorTelemetry(this IConfiguration configuration, string? sentryDsn,
            ResourceBuilder resBuilder)
        {
            // Same as the four-argument form, with no Sentry callback.
            return AddDorronorTelemetry(configuration, sentryDsn, resBuilder, null);
        }

        public static IConfiguration AddDorronorTelemetry(this IConfiguration configuration, string? sentryDsn,
            ResourceBuilder resBuilder, Action<SentryOptions>? configureOptions)
        {
            // Null when the section is absent, in which case neither Sentry tags nor resource
            // attributes carry node details.
            var options = configuration.GetSection("DorronorConfig").Get<DorronorConfigOptions>();

            if (!string.IsNullOrEmpty(sentryDsn))
            {
                SentrySdk.Init(o =>
                {
                    o.Dsn = sentryDsn;
                    o.AutoSessionTracking = true;
                    o.Debug = false;
                    o.ShutdownTimeout = TimeSpan.FromSeconds(5);
                    o.SendDefaultPii = true;
                    // Global mode keeps one scope for the whole process.
                    o.IsGlobalModeEnabled = true;

                    o.DefaultTags["host.name"] = Environment.MachineName;

                    if (options is not null)
                    {
                        o.DefaultTags["service.node.name"] = options.OrganizationName;
                        o.DefaultTags["service.node.office"] = options.OfficeName;
                        o.DefaultTags["service.node.office_id"] = options.OfficeId.ToString();
                        // The workstation uid tag is skipped when empty, whereas the resource
                        // attribute below is always added, as an empty string if needed.
                        if (!string.IsNullOrEmpty(options.DorronorUid))
                        {
                            o.DefaultTags["dorronor.workstation.uid"] = options.DorronorUid;
                        }
                        o.DefaultTags["dorronor.workstation.number"] = options.WorkstationNum.ToString();
                    }

                    // Runs last, so the caller's callback can override any option or tag set
                    // above.
                    configureOptions?.Invoke(o);
                });
            }

            if (options is not null)
            {
                // Null strings are replaced with empty ones and numeric ids are stored as text;
                // for example, office id 12 becomes "12".
                resBuilder.AddAttributes([
                    new KeyValuePair<string, object>("service.node.name",         options.OrganizationName ?? string.Empty),
                    new KeyValuePair<string, object>("service.node.office",       options.OfficeName ?? string.Empty),
                    new KeyValuePair<string, object>("service.node.office_id",    options.OfficeId.ToString()),
                    new KeyValuePair<string, object>("host.ip",                   options.IpAddresses),
                    new KeyValuePair<string, object>("host.mac",                  options.MacAddresses),
                    new KeyValuePair<string, object>("dorronor.workstation.uid",     options.DorronorUid ?? string.Empty),
                    new KeyValuePair<string, object>("dorronor.workstation.number",  options.WorkstationNum.ToString())
                ]);
            }

            return configuration;
        }
    }
}
