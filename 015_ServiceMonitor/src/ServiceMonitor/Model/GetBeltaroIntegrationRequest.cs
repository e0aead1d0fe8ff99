using ServiceMonitor.Enum;

namespace ServiceMonitor.Model
{
    /// <summary>
    /// Holds the same pair that GetBeltaroIntegration sends as canonical and limit. Over the wire
    /// the canonical is sent as its int value.
    /// </summary>
    public class GetBeltaroIntegrationRequest
    {
        public CanonicalModel Canonical { get; set; }
        public int Limit { get; set; }
    }
}
