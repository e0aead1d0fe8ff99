/*
 * Record of one process run for a model and direction under a given Empresa and Revenda. It holds
 * the start date and an optional end date, the elapsed seconds, a data string, a count and a
 * Process id.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Entities
{
    public class ProcessLog
    {
        [Required]
        public Guid Id { get; set; }
        [Required]
        public int Empresa { get; set; }
        [Required]
        public int Revenda { get; set; }
        public string Parceiro { get; set; }
        [Required]
        public CanonicalModel Model { get; set; }
        /// <summary>
        /// ModelDesc and DirectionDesc are free text beside the enum values and are not derived
        /// from them here.
        /// </summary>
        public string ModelDesc { get; set; }
        [Required]
        public MessageDirection Direction { get; set; }
        public string DirectionDesc { get; set; }
        [Required]
        public int Operation { get; set; }
        [Required]
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// TotalSeconds is set by callers; nothing here computes it from StartDate and EndDate.
        /// </summary>
        public double TotalSeconds { get; set; }
        public string Data { get; set; }
        public long Count { get; set; }
        [Required]
        public Guid Process { get; set; }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~ProcessLog()
        {
            GC.SuppressFinalize(this);
        }
    }
}
