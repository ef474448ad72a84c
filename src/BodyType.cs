using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents the body type of the email.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    public enum BodyType
    {
        /// <summary>
        /// Indicates the body of the email is in line with the email content.
        /// </summary>
        Inline,
        /// <summary>
        /// Indicates the body of the email is an actual file.
        /// </summary>
        File
    }
}
