/*
 * Round-trip tests for the client's SOAP files: a message with names, addresses, encoding and an
 * attachment, and a set of connection arguments, are written and read back field by field. The
 * message test then overwrites the file with a StringCollection and expects a
 * SerializationException, the error SmtpClientBinder raises for a type outside this library and
 * System.Text.
 */
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using Xunit;

namespace MiroRex.Mail.Tests
{
	public class SerializationTests
	{
		[Fact]
		public void MessageComesBackFromASoapFile()
		{
			string attachment = Path.GetTempFileName();
			EmailMessage message = new EmailMessage();
			IEmailMessage email = message;
			email.FromAddress = "from@example.com";
			email.FromName = "From";
			email.ToAddress = "to@example.com";
			email.ToName = "To";
			email.Subject = "Subject";
			email.Body = "Body";
			email.BodyEncoding = Encoding.UTF8;
			email.Recipients.Add(new EmailAddress("rcpt@example.com", "Rcpt"));
			email.CcAddresses.Add(new EmailAddress("cc@example.com"));
			// The temporary file is empty; the attachment comes back by FileName and the
			// ContentType given here.
			email.Attachments.Add(attachment, "text/plain");
			string file = Path.GetTempFileName();
			SmtpClient client = new SmtpClient();

			client.SerializeMailMessage(file, message);
			IEmailMessage read = client.DeserializeMailMessage(file);

			Assert.Equal("from@example.com", read.FromAddress);
			Assert.Equal("From", read.FromName);
			Assert.Equal("to@example.com", read.ToAddress);
			Assert.Equal("To", read.ToName);
			Assert.Equal("Subject", read.Subject);
			Assert.Equal("Body", read.Body);
			// Encodings are compared by WebName, which holds whether or not the read encoding is
			// the same instance.
			Assert.Equal(Encoding.UTF8.WebName, read.BodyEncoding.WebName);
			Assert.Equal("Rcpt", read.Recipients[0].Name);
			Assert.Equal("cc@example.com", read.CcAddresses[0].Address);
			Assert.Equal(attachment, read.Attachments[0].FileName);
			Assert.Equal("text/plain", read.Attachments[0].ContentType);

			using (FileStream stream = new FileStream(file, FileMode.Create))
			{
				// FileMode.Create truncates the message file before the StringCollection is
				// written over it.
				new SoapFormatter().Serialize(stream, new StringCollection());
			}
			Assert.Throws<SerializationException>(() => client.DeserializeMailMessage(file));
		}

		[Fact]
		public void ConnectionArgsComeBackFromASoapFileAndReset()
		{
			SmtpClient client = new SmtpClient();
			client.SmtpServers.Add("first.example.com");
			client.SmtpServers.Add("second.example.com", 2525);
			client.UserName = "user";
			client.Password = "password";
			client.Port = 587;
			client.Retries = 5;
			string file = Path.GetTempFileName();

			client.SerializeConnectionArgs(file);
			ISmtpClientConnectionArgs read = client.DeserializeConnectionArgs(file);

			Assert.Equal(2, read.SmtpServers.Count);
			Assert.Equal("first.example.com", read.SmtpServers[0].HostName);
			// The first server was added by host name only and gets port 25.
			Assert.Equal(25, read.SmtpServers[0].Port);
			Assert.Equal("second.example.com", read.SmtpServers[1].HostName);
			Assert.Equal(2525, read.SmtpServers[1].Port);
			Assert.Equal("user", read.UserName);
			Assert.Equal("password", read.Password);
			Assert.Equal(587, read.Port);
			Assert.Equal(5, read.Retries);

			// Reset on the read copy gives the constructor's defaults: no servers, no credentials,
			// localhost on port 25, three retries, index 0.
			read.Reset();
			Assert.Empty(read.SmtpServers);
			Assert.Null(read.UserName);
			Assert.Null(read.Password);
			Assert.Equal("localhost", read.HostName);
			Assert.Equal(25, read.Port);
			Assert.Equal(3, read.Retries);
			Assert.Equal(0, read.Index);
		}
	}
}
