using System;
using System.Text;

namespace MiroRex.Mail
{
    /// <summary>
    /// A MiroRex.Mail.IEmailMessage interface that represents an email message.
    /// </summary>
    [CLSCompliant(true)]
    public interface IEmailMessage : ICloneable
    {
        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        void Reset();
        /// <summary>
        /// Email address of the sender.
        /// </summary>
        string FromAddress { get; set; }
        /// <summary>
        /// Display name of the email address.
        /// </summary>
        string FromName { get; set; }
        /// <summary>
        /// Email address of the recipient.
        /// </summary>
        string ToAddress { get; set; }
        /// <summary>
        /// Display name of the recipient.
        /// </summary>
        string ToName { get; set; }
        /// <summary>
        /// Email addresses to recipient.
        /// </summary>
        EmailAddressCollection Recipients { get; set; }
        /// <summary>
        /// Email addresses for blind copies so that recipient can't see who is getting the carbon copies.
        /// </summary>
        EmailAddressCollection BccAddresses { get; set; }
        /// <summary>
        /// Email addresses receiving carbon copies.
        /// </summary>
        EmailAddressCollection CcAddresses { get; set; }
        /// <summary>
        /// Attachments to be sent with the email.
        /// </summary>
        AttachmentCollection Attachments { get; set; }
        /// <summary>
        /// Email message headers.
        /// </summary>
        HeaderCollection Headers { get; set; }
        /// <summary>
        /// Email message subject.
        /// </summary>
        string Subject { get; set; }
        /// <summary>
        /// Email message body.
        /// </summary>
        string Body { get; set; }
        /// <summary>
        /// Email message body encoding.
        /// </summary>
        Encoding BodyEncoding { get; set; }
        /// <summary>
        /// Email message body format.
        /// </summary>
        BodyFormat BodyFormat { get; set; }
        /// <summary>
        /// Email message body type.
        /// </summary>
        BodyType BodyType { get; set; }
        /// <summary>
        /// Email message priority.
        /// </summary>
        MessagePriority Priority { get; set; }
    }
}
