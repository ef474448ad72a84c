using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Indicates the recipient type.
    /// </summary>
    [CLSCompliant(true)]
    internal enum AddressType
    {
        /// <summary>
        /// Address sent with send so that the recipient can see who was sent the email.
        /// </summary>
        To,
        /// <summary>
        /// Using send blind copy so that the recipient cannot see who was sent the e-mail.
        /// </summary>
        Bcc,
        /// <summary>
        /// Address sent with carbon copy so that the recipient is notified with who you have also sent the email.
        /// </summary>
        Cc
    }
}
