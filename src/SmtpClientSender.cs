/*
 * Drives one SMTP exchange for the message held by an ISmtpClient. StartProcessing runs greeting,
 * EHLO, optional AUTH LOGIN, MAIL FROM, RCPT TO, DATA and QUIT in that order, and its finally
 * block closes the connection even when a step throws. Each step goes through Command, which
 * writes a line, reads the whole reply and throws SmtpClientException with the server's reply when
 * the code differs. BuildMessage turns the message into headers and a Base64 body, wrapped as
 * multipart/mixed when there are attachments.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace MiroRex.Mail
{
	/// <summary>
	/// Runs one SMTP session over a MiroRex.Mail.SmtpClientConnection and sends the client's email message.
	/// </summary>
	[CLSCompliant(true)]
	internal sealed class SmtpClientSender : ISmtpClientProtocol
	{
		private ISmtpClient smtpClient = null;
		private SmtpClientConnection smtpConnection = null;

		internal SmtpClientSender(ISmtpClient smtpClient, SmtpClientConnection smtpConnection)
		{
			this.smtpClient = smtpClient;
			this.smtpConnection = smtpConnection;
		}

		internal void StartProcessing()
		{
			try
			{
				// A null command only reads the greeting, which must start with 220 before
				// anything is sent.
				this.Command(null, this.ServiceReady);
				this.Helo();
				this.Auth();
				this.Mail();
				this.Rcpt();
				this.Data();
				this.Quit();
			}
			finally
			{
				this.smtpConnection.Disconnect();
			}
		}

		/// <summary>
		/// Sends a command (none for the greeting) and checks that the reply starts with the expected code.
		/// </summary>
		private void Command(string command, string expected)
		{
			if (command != null)
			{
				this.smtpConnection.WriteLine(command);
			}
			string reply = this.smtpConnection.ReadReply();
			if (!reply.StartsWith(expected))
			{
				// QUIT is sent without reading its reply; the finally block in StartProcessing
				// then closes the socket.
				this.smtpConnection.WriteLine("QUIT");
				throw new SmtpClientException(reply);
			}
		}

		#region ISmtpClientProtocol Members

		public void Helo()
		{
			this.Command("EHLO " + Dns.GetHostName(), this.OK);
		}

		public void Auth()
		{
			if (string.IsNullOrEmpty(this.smtpClient.UserName))
			{
				return;
			}
			// The server answers AUTH LOGIN and then the user name with 334; user name and
			// password go as UTF-8 bytes in Base64, and a null password becomes an empty line.
			this.Command("AUTH LOGIN", this.ServerChallenge);
			this.Command(Convert.ToBase64String(Encoding.UTF8.GetBytes(this.smtpClient.UserName)), this.ServerChallenge);
			this.Command(Convert.ToBase64String(Encoding.UTF8.GetBytes(this.smtpClient.Password ?? string.Empty)), this.AuthSuccessful);
		}

		public void Mail()
		{
			this.Command("MAIL FROM:<" + this.smtpClient.FromAddress + ">", this.OK);
		}

		public void Rcpt()
		{
			// ToAddress goes first, then Recipients, Cc and Bcc. Bcc addresses get an envelope
			// RCPT but appear in no header, which keeps them hidden. One refused address ends the
			// whole send.
			this.Command("RCPT TO:<" + this.smtpClient.ToAddress + ">", this.OK);
			foreach (EmailAddressCollection addresses in new EmailAddressCollection[] { this.smtpClient.Recipients, this.smtpClient.CcAddresses, this.smtpClient.BccAddresses })
			{
				foreach (EmailAddress address in addresses)
				{
					this.Command("RCPT TO:<" + address.Address + ">", this.OK);
				}
			}
		}

		public void Data()
		{
			this.Command("DATA", this.StartInput);
			// The message and its trailing CRLF go out in one write; the lone dot line then ends
			// the data and must be answered with 250.
			this.smtpConnection.WriteLine(this.BuildMessage());
			this.Command(".", this.OK);
		}

		public void Rset()
		{
			this.Command("RSET", this.OK);
		}

		public void NoOp()
		{
			this.Command("NOOP", this.OK);
		}

		public void Quit()
		{
			this.Command("QUIT", this.ServiceClosing);
		}

		public string ServiceReady
		{
			get
			{
				return "220";
			}
		}

		public string ServiceClosing
		{
			get
			{
				return "221";
			}
		}

		public string OK
		{
			get
			{
				return "250";
			}
		}

		public string StartInput
		{
			get
			{
				return "354";
			}
		}

		public string ServerChallenge
		{
			get
			{
				return "334";
			}
		}

		public string AuthSuccessful
		{
			get
			{
				return "235";
			}
		}

		#endregion ISmtpClientProtocol Members

		#region Message

		/// <summary>
		/// The headers and the body of the message, with its attachments as a multipart/mixed message.
		/// </summary>
		private string BuildMessage()
		{
			IEmailMessage message = this.smtpClient;
			StringBuilder text = new StringBuilder();
			text.Append("From: ").Append(FormatAddress(message.FromAddress, message.FromName)).Append("\r\n");
			text.Append("To: ").Append(FormatAddress(message.ToAddress, message.ToName)).Append(FormatAddresses(message.Recipients)).Append("\r\n");
			if (message.CcAddresses.Count > 0)
			{
				// Substring(2) drops the leading ", " that FormatAddresses puts before the first
				// address; the Count check keeps it off an empty string.
				text.Append("Cc: ").Append(FormatAddresses(message.CcAddresses).Substring(2)).Append("\r\n");
			}
			text.Append("Subject: ").Append(message.Subject).Append("\r\n");
			text.Append("Date: ").Append(DateTime.UtcNow.ToString("r")).Append("\r\n");
			text.Append("X-Priority: ").Append((int)message.Priority).Append("\r\n");
			text.Append("MIME-Version: 1.0\r\n");
			foreach (Header header in message.Headers)
			{
				text.Append(header.Name).Append(": ").Append(header.Value).Append("\r\n");
			}

			// For BodyType.File, Body is a path read with BodyEncoding; otherwise Body is the text
			// itself.
			string body = message.BodyType == BodyType.File ? File.ReadAllText(message.Body, message.BodyEncoding) : message.Body;
			string bodyPart = "Content-Type: " + (message.BodyFormat == BodyFormat.Html ? "text/html" : "text/plain") + "; charset=" + message.BodyEncoding.WebName + "\r\n"
				+ "Content-Transfer-Encoding: base64\r\n\r\n"
				+ Base64Lines(Convert.ToBase64String(message.BodyEncoding.GetBytes(body)));
			if (message.Attachments.Count == 0)
			{
				return text.Append(bodyPart).ToString();
			}

			// Each message gets a new boundary; its underscores never occur in Base64 text.
			string boundary = "=_MiroRex_" + Guid.NewGuid().ToString("N");
			text.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
			text.Append("--").Append(boundary).Append("\r\n").Append(bodyPart).Append("\r\n");
			foreach (Attachment attachment in message.Attachments)
			{
				text.Append("--").Append(boundary).Append("\r\n");
				text.Append("Content-Type: ").Append(attachment.ContentType).Append("; name=\"").Append(attachment.Name).Append("\"\r\n");
				text.Append("Content-Transfer-Encoding: base64\r\n");
				text.Append("Content-Disposition: attachment; filename=\"").Append(attachment.Name).Append("\"\r\n\r\n");
				text.Append(Base64Lines(attachment.GetFileData())).Append("\r\n");
			}
			// No CRLF after the closing delimiter, because WriteLine in Data adds it.
			return text.Append("--").Append(boundary).Append("--").ToString();
		}

		private static string FormatAddress(string address, string name)
		{
			return string.IsNullOrEmpty(name) ? address : "\"" + name + "\" <" + address + ">";
		}

		/// <summary>
		/// Each address preceded by ", ".
		/// </summary>
		private static string FormatAddresses(EmailAddressCollection addresses)
		{
			StringBuilder list = new StringBuilder();
			foreach (EmailAddress address in addresses)
			{
				list.Append(", ").Append(FormatAddress(address.Address, address.Name));
			}
			return list.ToString();
		}

		/// <summary>
		/// Breaks Base64 text into lines of 76 characters, without a CRLF after the last one.
		/// </summary>
		private static string Base64Lines(string base64)
		{
			StringBuilder lines = new StringBuilder();
			// Example: 200 characters give lines of 76, 76 and 48 joined by CRLF; an empty string
			// gives an empty result.
			for (int i = 0; i < base64.Length; i += 76)
			{
				lines.Append(i == 0 ? string.Empty : "\r\n").Append(base64.Substring(i, Math.Min(76, base64.Length - i)));
			}
			return lines.ToString();
		}

		#endregion Message
	}
}
