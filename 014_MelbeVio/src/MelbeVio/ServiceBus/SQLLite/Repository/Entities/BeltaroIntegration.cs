/*
 * Record of one integration message. It holds the owner fields (Empresa, Revenda, Parceiro),
 * identifiers and correlation, direction, status, two send flags, an attempt count, content and a
 * UTC timestamp.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace MelbeVio.ServiceBus.SQLLite.Repository.Entities
{
    public class BeltaroIntegration
    {
        [Required]
        public Guid Id { get; set; }
        [Required]
        public int Empresa { get; set; }
        [Required]
        public int Revenda { get; set; }
        public string Parceiro { get; set; }
        /// <summary>
        /// ParentId is a non-nullable Guid, so a record without a parent holds Guid.Empty, while
        /// GroupKey can be null.
        /// </summary>
        public Guid ParentId { get; set; }
        [Required]
        public string Entity { get; set; }
        [Required]
        public string CorrelationId { get; set; }
        public string MessageId { get; set; }
        public string ReceiptId { get; set; }
        [Required]
        public string ChangeVersion { get; set; }
        [Required]
        public CanonicalModel Model { get; set; }
        [Required]
        public MessageDirection Direction { get; set; }
        [Required]
        public MessageStatus Status { get; set; }
        [Required]
        public bool StatusSendApollo { get; set; }
        [Required]
        public bool StatusSendMelbeVio { get; set; }
        /// <summary>
        /// NotMapped keeps Content out of the schema mapping, yet Required still makes validation
        /// demand a value.
        /// </summary>
        [Required, NotMapped]
        public string Content { get; set; }
        /// <summary>
        /// Attempt is a plain counter with no bounds enforced here.
        /// </summary>
        [Required]
        public int Attempt { get; set; }
        [Required]
        public int Type { get; set; }
        [Required]
        public DateTime DateUtc { get; set; }
        public Guid? GroupKey { get; set; }
        [Required]
        public string ApplicationId { get; set; }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BeltaroIntegration()
        {
            GC.SuppressFinalize(this);
        }
    }
}
