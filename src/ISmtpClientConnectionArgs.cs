using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Top level interface type representing the connection arguments needed to connect to an SMTP host.
    /// Also required for serializing / deserializing a MiroRex.Mail.SmtpClient connection argumments.
    /// </summary>
    [CLSCompliant(true)]
    public interface ISmtpClientConnectionArgs : ICloneable
    {
        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        void Reset();
        /// <summary>
        /// An array collection of SMTP servers to try connecting.
        /// </summary>
        SmtpServerCollection SmtpServers { get; set; }
        /// <summary>
        /// A null-able (null-able type) user name used as credentials should the SMTP server requires authentication.
        /// </summary>
        string UserName { get; set; }
        /// <summary>
        /// A null-able (null-able type) password used as credentials should the SMTP server requires authentication.
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// The Host (host name) used to connect.
        /// </summary>
        string HostName { get; set; }
        /// <summary>
        /// The Port used to connect.
        /// </summary>
        int Port { get; set; }
        /// <summary>
        /// Number of retries to try connecting to the SMTP host server.
        /// </summary>
        int Retries { get; set; }
        /// <summary>
        /// Index representing the current SMTP host from the SMTP server collection (Mail.SmtpClient.SmtpServers) this SMTP client is using.
        /// </summary>
        int Index { get; set; }
    }
}
