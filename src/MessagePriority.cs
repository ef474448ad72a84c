using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents the email message priority.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    public enum MessagePriority
    {
        /// <summary>
        /// Lowest email message priority (5).
        /// </summary>
        Lowest = 5,
        /// <summary>
        /// Low email message priority (4).
        /// </summary>
        Low = 4,
        /// <summary>
        /// Normal email message priority (3).
        /// </summary>
        Normal = 3,
        /// <summary>
        /// High email message priority (2).
        /// </summary>
        High = 2,
        /// <summary>
        /// Highest email message priority (1).
        /// </summary>
        Highest = 1
    }
}
