/*
 * Plain record of change-tracking progress for one model under a given Empresa and Revenda, keyed
 * by Id. It holds the change version reached, its start, finish and version dates, and the
 * PageNumber and QuantidadeRegistro values.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Entities
{
    public class BeltaroChangeTrackingContext
    {
        [Key, Required]
        public Guid Id { get; set; }
        [Required]
        public CanonicalModel Model { get; set; }
        [Required]
        public int Empresa { get; set; }
        [Required]
        public int Revenda { get; set; }
        public string Parceiro { get; set; }
        [Required]
        public long ChangeVersion { get; set; } 
        /// <summary>
        /// Required on a nullable DateTime makes validation reject null, so the ? only changes the
        /// CLR type.
        /// </summary>
        [Required]
        public DateTime? ChangeVersionDate { get; set; }
        [Required]
        public DateTime ChangeVersionStartDate { get; set; }
        [Required]
        public DateTime? ChangeVersionFinishtDate { get; set; }
        [Required]
        public int PageNumber { get; set; }
        [Required]
        public int QuantidadeRegistro { get; set; }
        [Required]
        public DateTime Date { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BeltaroChangeTrackingContext()
        {
            GC.SuppressFinalize(this);
        }
    }
}
