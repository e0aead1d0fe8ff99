using ServiceMonitor.Enum;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceMonitor.Enum.Model
{
    /// <summary>
    /// Filled by Newtonsoft.Json from GetBeltaroIntegration. Newtonsoft.Json ignores the
    /// DataAnnotations attributes, so Required and NotMapped matter only to a validator or to
    /// Entity Framework.
    /// </summary>
    public class BeltaroIntegration
    {
        /// <summary>
        /// Integration unique identification.
        /// </summary>
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Identification of the original integration that lead to this one.
        /// </summary>
        public Guid ParentId { get; set; }

        /// <summary>
        /// Entity affected or related to this integration.
        /// </summary>
        [Required]
        public string Entity { get; set; }

        /// <summary>
        /// CorrelationId of the message that generated the integration.
        /// </summary>
        [Required]
        public string CorrelationId { get; set; }

        /// <summary>
        /// MessageId of the integration that generated this one.
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// Response ReceiptId tracked by the Middleware.
        /// </summary>
        public string ReceiptId { get; set; }

        /// <summary>
        /// Entity Change version that triggered this integration.
        /// </summary>
        [Required]
        public string ChangeVersion { get; set; }

        /// <summary>
        /// Canonical model used in the integration.
        /// </summary>
        [Required]
        public CanonicalModel Model { get; set; }

        /// <summary>
        /// Direction of the integration.
        /// </summary>
        [Required]
        public MessageDirection Direction { get; set; }

        /// <summary>
        /// Status of the integration.
        /// </summary>
        [Required]
        public MessageStatus Status { get; set; }

        /// <summary>
        /// Property containg the message content. It is not saved in the database.
        /// </summary>
        [Required]
        [NotMapped]
        public string Content { get; set; }

        /// <summary>
        /// Send attempt count.
        /// </summary>
        [Required]
        public int Attempt { get; set; }


        /// <summary>
        /// Integration direction type.
        /// </summary>
        [Required]
        public int Type { get; set; }

        /// <summary>
        /// Integration creation date.
        /// </summary>
        [Required]
        public DateTime DateUtc { get; set; }

        /// <summary>
        /// Nullable, so an absent key stays null. ParentId, a plain Guid, reads as Guid.Empty when
        /// absent.
        /// </summary>
        public Guid? GroupKey { get; set; }
    }
}
