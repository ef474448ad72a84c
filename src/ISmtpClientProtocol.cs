using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// A MiroRex.Mail.ISmtpClientProtocol interface type.
    /// </summary>
    [CLSCompliant(true)]
    internal interface ISmtpClientProtocol
    {
        /// <summary>
        /// Greets the SMTP host server and initializes the session.
        /// </summary>
        void Helo();
        /// <summary>
        /// Attempts to autenticate with the SMTP host server using the added credentials.
        /// </summary>
        void Auth();
        /// <summary>
        /// Procedure section of the protocol for sending email.
        /// </summary>
        void Mail();
        /// <summary>
        /// Procedure section of the protocol for recipients.
        /// </summary>
        void Rcpt();
        /// <summary>
        /// Procedure section of the protocol for data.
        /// </summary>
        void Data();
        /// <summary>
        /// Procedure section of the protocol for resetting the state.
        /// </summary>
        void Rset();
        /// <summary>
        /// Procedure section of the protocol for a no-operation command.
        /// </summary>
        void NoOp();
        /// <summary>
        /// Procedure section of the protocol for quiting on an unrecoverable error.
        /// </summary>
        void Quit();
        /// <summary>
        /// Constant 220 OK response.
        /// </summary>
        string ServiceReady { get; }
        /// <summary>
        /// Constant 221 OK response.
        /// </summary>
        string ServiceClosing { get; }
        /// <summary>
        /// Constant 250 OK response.
        /// </summary>
        string OK { get; }
        /// <summary>
        /// Constant 354 OK response.
        /// </summary>
        string StartInput { get; }
        /// <summary>
        /// Constant 334 OK response.
        /// </summary>
        string ServerChallenge { get; }
        /// <summary>
        /// Constant 235 OK response.
        /// </summary>
        string AuthSuccessful { get; }
    }
}
