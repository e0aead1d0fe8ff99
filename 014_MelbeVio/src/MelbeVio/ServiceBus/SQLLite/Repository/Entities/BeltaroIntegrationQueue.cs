/*
 * Record tying a model for a given Empresa and Revenda to a queue key and application id, stamped
 * with a date and keyed by Id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Entities
{
    public class BeltaroIntegrationQueue
    {
        [Key, Required]
        public Guid Id { get; set; }
        [Required]
        public int Empresa { get; set; }
        [Required]
        public int Revenda { get; set; }
        /// <summary>
        /// Model is stored as a string here, not as the CanonicalModel enum.
        /// </summary>
        [Required]
        public string Model { get; set; } 
        [Required]
        public string QueueKey { get; set; }
        [Required]
        public DateTime Date { get; set; }
        [Required]
        public string ApplicationId { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BeltaroIntegrationQueue()
        {
            GC.SuppressFinalize(this);
        }
    }
}
