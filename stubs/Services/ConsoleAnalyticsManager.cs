// Stand-in of the analytics service: the events are only written to the log by the base class.
using UnityEngine;

namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/ConsoleAnalyticsManager")]
    public class ConsoleAnalyticsManager : AnalyticsManagerBase
    {
    }
}
