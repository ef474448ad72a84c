using System;
using System.Web;

namespace MiroRex.Mail
{
	/// <summary>
	/// Helpers shared by the SMTP client classes.
	/// </summary>
	[CLSCompliant(true)]
	internal sealed class SmtpClientBase
	{
		private SmtpClientBase()
		{
			// Nobody can instantiate me
		}

		/// <summary>
		/// Returns the MIME type of a file extension, such as ".png"; unknown ones give application/octet-stream.
		/// </summary>
		internal static string GetMimeType(string extension)
		{
			return MimeMapping.GetMimeMapping(extension);
		}
	}
}
