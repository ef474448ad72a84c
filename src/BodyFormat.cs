using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents the format of the email body.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    public enum BodyFormat
    {
        /// <summary>
        /// The body of the email is text only.
        /// </summary>
        Text,
        /// <summary>
        /// The email contains HTML tags.
        /// </summary>
        Html
    }
}
