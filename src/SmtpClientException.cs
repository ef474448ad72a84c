using System;

namespace MiroRex.Mail
{
	/// <summary>
	/// The exception thrown when an address is invalid or an email cannot be sent.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public sealed class SmtpClientException : Exception
	{
		public SmtpClientException(string message) : base(message)
		{
		}

		public SmtpClientException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
