/*
 * Builds the OpenTelemetry resource that names the service and tags it with the machine name and
 * current process id.
 */
using OpenTelemetry.Resources;
using System.Diagnostics;

namespace ZalvoTia.Observability;

public class DorronorResourceBuilder
{
    public static ResourceBuilder CreateDefault(string serviceName, string serviceNamespace, string serviceVersion)
    {
        var result = ResourceBuilder.CreateDefault();
        result
            .AddService(serviceName, serviceNamespace: serviceNamespace, serviceVersion: serviceVersion)
            .AddAttributes([
                new KeyValuePair<string, object>("host.name", Environment.MachineName),
                new KeyValuePair<string, object>("process.pid", Process.GetCurrentProcess().Id)
            ]);
        
        // The chained calls add to result itself, so later AddAttributes calls on the returned
        // builder extend the same resource.
        return result;
    }
}
