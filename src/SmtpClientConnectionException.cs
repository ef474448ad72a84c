using System;

namespace MiroRex.Mail
{
	/// <summary>
	/// The exception thrown when none of the SMTP servers can be reached.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public sealed class SmtpClientConnectionException : Exception
	{
		public SmtpClientConnectionException(string message) : base(message)
		{
		}
	}
}
