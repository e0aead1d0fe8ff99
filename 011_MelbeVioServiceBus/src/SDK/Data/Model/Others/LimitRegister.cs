/*
 * Holds, for an empresa, revenda and canonical entity, two register counts (RegisterSend,
 * RegisterNow) and two dates (DateNow, DateNext).
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Others
{
    public class LimitRegister
    {
        public int Empresa { get; set; }

        public int Revenda { get; set; }

        public int RegisterSend { get; set; }

        public int RegisterNow { get; set; }

        public CanonicalModel Entity { get; set; }

        public DateTime DateNow { get; set; }

        public DateTime DateNext { get; set; }
    }
}
