/*
 * Carries one item's id, empresa and revenda numbers, application and correlation ids, the JSON
 * request, payload and response texts, and a success flag named Sucess.
 */
using MelbeVio.ServiceBus.Data.Model.Engine;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Others
{
    public class ItemResponse
    {
        public string Id { get; set; }

        public int Empresa { get; set; }

        public int Revenda { get; set; }

        public string ApplicationId { get; set; }

        public string CorrelationId { get; set; }

        public string JsonRequest { get; set; }

        public string JsonPayload { get; set; }

        public string JsonResponse { get; set; }

        public bool Sucess { get; set; }
    }
}
