/*
 * Declares the contract entity records meet so the engine can serialize them, read their id and
 * change version, take the highest version from a set, parse JSON into entities for a client
 * configuration, and report totals. IEntitySql adds a total page count.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Data.Model.Engine
{
    public interface IEntity
    {
        string ToJson();
        string GetRecordId();
        long GetMaxChangeVersion(IEnumerable<IEntity> entities);
        long GetChangeVersion();
        IEntity[] ToObject(string json, IClientConfiguration ClientConfig, Configuration.Engine engine = null);
        CanonicalTotalRegistroResponse GetTotalRegistroResponse();
    }
    public interface IEntitySql : IEntity
    {
        int GetTotalPages();
    }
}
