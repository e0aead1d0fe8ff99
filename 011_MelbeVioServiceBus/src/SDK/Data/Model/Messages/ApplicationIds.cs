/*
 * Holds one application id, serialized under its property name ApplicationId.
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class ApplicationIds
    {
        
        public string ApplicationId { get; set; }
        
    }
}
