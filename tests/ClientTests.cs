/*
 * Tests that need no server: a synchronized wrapper shares state with its client both ways, an
 * invalid address throws, an attachment takes its content type from the extension unless one is
 * given, a clone keeps body and headers after the original is reset, and Shutdown before any send
 * restores the defaults.
 */
using System.IO;
using Xunit;

namespace MiroRex.Mail.Tests
{
	public class ClientTests
	{
		[Fact]
		public void SynchronizedClientReadsAndWritesThrough()
		{
			SmtpClient client = new SmtpClient();
			ISmtpClient synchronized = SmtpClient.Synchronized(client);

			synchronized.Subject = "through";
			synchronized.HostName = "mail.example.com";
			client.Port = 2525;

			Assert.Equal("through", client.Subject);
			Assert.Equal("mail.example.com", client.HostName);
			Assert.Equal(2525, synchronized.Port);
			// ToString joins HostName and Port with a colon, read here through the wrapper.
			Assert.Equal("mail.example.com:2525", synchronized.ToString());
		}

		[Fact]
		public void InvalidAddressThrows()
		{
			Assert.Throws<SmtpClientException>(() => new EmailAddress("not-an-address"));
		}

		[Fact]
		public void AttachmentContentTypeComesFromTheExtensionUnlessGiven()
		{
			string file = Path.ChangeExtension(Path.GetTempFileName(), ".png");
			// The file is empty; only the .png extension decides image/png.
			File.WriteAllText(file, "");

			Assert.Equal("image/png", new Attachment(file).ContentType);
			Assert.Equal("application/x-custom", new Attachment(file, "application/x-custom").ContentType);
		}

		[Fact]
		public void MessageCloneAndResetCoverBodyAndHeaders()
		{
			IEmailMessage message = new EmailMessage();
			message.FromAddress = "from@example.com";
			message.ToAddress = "to@example.com";
			message.Body = "body";
			message.Headers.Add("X-Tracking", "42");

			IEmailMessage clone = (IEmailMessage)message.Clone();
			message.Reset();

			Assert.Equal("body", clone.Body);
			Assert.Equal("42", clone.Headers[0].Value);
			Assert.Equal(string.Empty, message.Body);
			Assert.Empty(message.Headers);
			Assert.Equal(string.Empty, ((IEmailMessage)message.Clone()).Body);
		}

		[Fact]
		public void ShutdownBeforeAnySendResetsTheClient()
		{
			SmtpClient client = new SmtpClient();
			client.Subject = "unsent";
			client.Port = 2525;

			((ISmtpClient)client).Shutdown();

			Assert.Equal(string.Empty, client.Subject);
			Assert.Equal(25, client.Port);
		}
	}
}
