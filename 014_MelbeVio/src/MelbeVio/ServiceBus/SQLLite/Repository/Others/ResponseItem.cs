/*
 * Result of handling one integration record: its request and response text, any
 * ApplicationException, and the Sucess flag.
 */
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Others
{
    public class ResponseItem
    {
        public string Id { get; set; }
        public BeltaroIntegration Item { get; set; }
        public string Request { get; set; }
        public string Response { get; set; }
        public ApplicationException Exception { get; set; }
        public bool Sucess { get; set; }
    }
}
