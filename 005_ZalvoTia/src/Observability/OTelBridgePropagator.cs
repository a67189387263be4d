/*
 * Adapts an OpenTelemetry text-map propagator to the System.Diagnostics
 * DistributedContextPropagator API, so runtime instrumentation that reads or writes headers
 * through DistributedContextPropagator.Current uses the wrapped propagator. Each extract call runs
 * the wrapped propagator from an empty context and reshapes its result. Inject builds a
 * propagation context from the given activity and the ambient baggage, then hands it to the
 * wrapped propagator.
 */
using OpenTelemetry;
using OpenTelemetry.Context.Propagation;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace ZalvoTia.Observability
{
    public sealed class OTelBridgePropagator(TextMapPropagator propagator) : DistributedContextPropagator
    {
        public override IReadOnlyCollection<string> Fields { get; } =
            new ReadOnlyCollection<string>(propagator.Fields?.ToArray() ?? []);

        private PropagationContext Extract(object carrier, PropagatorGetterCallback getter) =>
            propagator.Extract(default, carrier, (c, n) =>
            {
                // The bridge getter can return one value or many; a single value is passed on as
                // a one-item list.
                getter(c, n, out var value, out var values);
                // For example, a lone value "a" becomes ["a"], while a header with neither form
                // yields null, so the header counts as missing.
                return values ?? (value is null ? null : [value]);
            });

        public override IEnumerable<KeyValuePair<string, string?>>? ExtractBaggage(object? carrier, PropagatorGetterCallback? getter) =>
            getter == null
                ? null
                : Extract(carrier, getter).Baggage.GetBaggage();

        public override void ExtractTraceIdAndState(
            object? carrier,
            PropagatorGetterCallback? getter,
            out string? traceParent,
            out string? traceState)
        {
            traceParent = null;
            traceState = null;
            if (getter == null) return;

            var ctx = Extract(carrier, getter);
            // When nothing is found both stay null, so no all-zero parent id is reported.
            if (ctx.ActivityContext == default) return;
            // TraceFlags equal to Recorded gives "01" and any other value gives "00", forming a
            // W3C traceparent such as 00-{trace id}-{span id}-01.
            var flags = ctx.ActivityContext.TraceFlags == ActivityTraceFlags.Recorded ? "01" : "00";
            traceParent = $"00-{ctx.ActivityContext.TraceId}-{ctx.ActivityContext.SpanId}-{flags}";
            traceState = ctx.ActivityContext.TraceState;
        }

        public override void Inject(Activity? activity, object? carrier, PropagatorSetterCallback? setter)
        {
            if (setter == null) return;

            Baggage? baggage = null;
            if (activity != null)
            {
                // The activity's own baggage is layered over the ambient Baggage.Current, so a key
                // present in both takes the activity's value.
                baggage = Baggage.Current.SetBaggage(activity.Baggage);
            }

            var ctx = new PropagationContext(
                activity?.Context ?? default,
                baggage ?? Baggage.Current);

            propagator.Inject(ctx, carrier, setter.Invoke);
        }
    }
}
