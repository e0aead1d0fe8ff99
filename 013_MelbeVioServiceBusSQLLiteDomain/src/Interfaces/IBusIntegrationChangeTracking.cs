/*
 * Contract for fetching, or creating on first use, a model's change-tracking context and for
 * saving it back; implementations are disposable.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Interfaces
{
    public interface IBusIntegrationChangeTracking : IDisposable
    {
        BeltaroChangeTrackingContext GetNextChangeTrackingVersion(CanonicalModel model, Engine engine);
        void UpdateChangeTrackingContext(BeltaroChangeTrackingContext entity, Engine engine);
    }
}
