using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// A MiroRex.Mail.ISmtpClient interface type.
    /// </summary>
    [CLSCompliant(true)]
    public interface ISmtpClient : ISmtpClientConnectionArgs, IEmailMessage, ICloneable
    {
        /// <summary>
        /// Sends the email.
        /// </summary>
        void Send();
        /// <summary>
        /// Sends the email.
        /// </summary>
        /// <param name="emailMessage">An email message object.</param>
        void Send(IEmailMessage emailMessage);
        /// <summary>
        /// Sends the email.
        /// </summary>
        /// <param name="emailMessages">A null-able (nullable type) array of sets of email messages.</param>
        void Send(IEmailMessage[] emailMessages);
        /// <summary>
        /// Serializes the connection arguments of the instance of the ISmtpClient interface to a MiroRex.Mail.SmtpClientConnectionArgs file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.SmtpClientConnectionArgs file you want serialize.</param>
        void SerializeConnectionArgs(string fileName);
        /// <summary>
        /// Serializes the connection arguments of an instance of the ISmtpClient interface to a MiroRex.Mail.SmtpClientConnectionArgs file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.SmtpClientConnectionArgs file you want to serialize.</param>
        /// <param name="connectionArgs">An ISmtpClient interface to serialize.</param>
        void SerializeConnectionArgs(string fileName, ISmtpClientConnectionArgs connectionArgs);
        /// <summary>
        /// Deserializes the connection arguments from a MiroRex.Mail.SmtpClientConnectionArgs file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.SmtpClientConnectionArgs file you want to deserialize.</param>
        /// <returns>The connection arguments from the specified file.</returns>
        ISmtpClientConnectionArgs DeserializeConnectionArgs(string fileName);
        /// <summary>
        /// Serializes the email message of the instance of the ISmtpClient interface to a MiroRex.Mail.IEmailMessage file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.IEmailMessage file you want to serialize.</param>
        void SerializeMailMessage(string fileName);
        /// <summary>
        /// Serializes an email message to a MiroRex.Mail.IEmailMessage file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.IEmailMessage file you want to serialize.</param>
        /// <param name="emailMessage">An email message to serialize.</param>
        void SerializeMailMessage(string fileName, IEmailMessage emailMessage);
        /// <summary>
        /// Deserializes an email message from a MiroRex.Mail.IEmailMessage file.
        /// </summary>
        /// <param name="fileName">The name of the MiroRex.Mail.IEmailMessage file you want to deserialize.</param>
        /// <returns>The mail message from the specified file.</returns>
        IEmailMessage DeserializeMailMessage(string fileName);
        /// <summary>
        /// Terminates the connection to the SMTP server.
        /// </summary>
        void Shutdown();
        /// <summary>
        /// An email message to get sent to the SMTP server.
        /// </summary>
        IEmailMessage EmailMessage { set; }
        /// <summary>
        /// An isntance of the ISmtpClientConnectionArgs interface for connection to the SMTP server.
        /// </summary>
        ISmtpClientConnectionArgs ConnectionArgs { set; }
    }
}
