/*
 * Moves OpenTelemetry baggage onto activities: the processor copies every item of the current
 * context's baggage into an activity's baggage when it starts, and the listener registered by
 * AddBaggageToTagsCopier adds each baggage item of any stopping activity, from any source, as a
 * tag.
 */
using System.Diagnostics;
using OpenTelemetry;

namespace ZalvoTia.Observability
{
    public class ActivityBaggageEnricher : BaseProcessor<Activity>
    {
        public override void OnStart(Activity activity)
        {
            foreach (var baggageItem in Baggage.GetBaggage())
            {
                activity.SetBaggage(baggageItem.Key, baggageItem.Value);
            }
        }
    }
    public static class ActivityHelper
    {
        public static void AddBaggageToTagsCopier()
        {
            ActivitySource.AddActivityListener(new ActivityListener
                {
                    ShouldListenTo = _ =>
                        true,
                    ActivityStopped = activity =>
                    {
                        foreach (var (key, value) in activity.Baggage)
                        {
                            activity.AddTag(key, value);
                        }
                    }
                }
            );
        }
    }
}
