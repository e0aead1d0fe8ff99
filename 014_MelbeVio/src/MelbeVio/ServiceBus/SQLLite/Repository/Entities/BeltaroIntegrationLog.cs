/*
 * Flat, unannotated log record for an integration. It holds the ids of the integration and its
 * parent, the owner fields, exception text, stack trace and inner exception, and a success flag.
 * It also keeps message data as numeric codes plus descriptions, the JSON content and result, and
 * the acknowledgement state.
 */
using System;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Entities
{
    public class BeltaroIntegrationLog
    {
        public Guid Id { get; set; }
        public Guid? ParentIntegrationId { get; set; }
        public Guid? IntegrationId { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Parceiro { get; set; }
        public string Exception { get; set; }
        public string StackTrace { get; set; }
        public string InnerException { get; set; }
        public bool Success { get; set; }
        public DateTime? Date { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Direction, status and type are kept as int codes beside text descriptions; nothing here
        /// keeps each code and its text in step.
        /// </summary>
        public int MessageDirection { get; set; }
        public string MessageDirectionDescription { get; set; }
        public int MessageStatus { get; set; }
        public string MessageStatusDescription { get; set; }
        public int? MessageType { get; set; }
        public string MessageTypeDescription { get; set; }
        public string JsonContent { get; set; }
        public string MessageId { get; set; }
        public string JsonResult { get; set; }
        /// <summary>
        /// Backing field for IsAck, false until set; it is separate from the Ack string.
        /// </summary>
        private bool ack = false;
        public bool IsAck { get => ack; set => ack = value; }
        public string Ack { get; set; }
        public string ApplicationId { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BeltaroIntegrationLog()
        {
            GC.SuppressFinalize(this);
        }
    }
}
