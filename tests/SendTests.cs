/*
 * Integration tests that send through the smtp4dev server from Smtp4devFixture, shared by every
 * test of the "smtp4dev" collection, and read back what arrived through its web API. Each test
 * uses a fresh GUID as subject so WaitFor finds only its own messages on the shared server. Part
 * pulls a decoded Base64 part out of the raw text so bodies and attachments can be compared byte
 * for byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace MiroRex.Mail.Tests
{
	[Collection("smtp4dev")]
	public class SendTests
	{
		private readonly Smtp4devFixture server;

		public SendTests(Smtp4devFixture server)
		{
			this.server = server;
		}

		/// <summary>
		/// A client aimed at the fixture's port with a sender, one recipient and a plain body; each
		/// test changes only what it checks.
		/// </summary>
		private SmtpClient NewClient(string subject)
		{
			SmtpClient client = new SmtpClient();
			client.HostName = Smtp4devFixture.Host;
			client.Port = this.server.SmtpPort;
			client.FromAddress = "sender@example.com";
			client.ToAddress = "to@example.com";
			client.Subject = subject;
			client.Body = "plain body";
			return client;
		}

		/// <summary>
		/// Decodes the Base64 part of a received message that has this content type.
		/// </summary>
		private static byte[] Part(string raw, string contentType)
		{
			// CRLF becomes LF before splitting. From the first line starting with the given
			// Content-Type, the headers are skipped to the blank line, then Base64 lines are
			// joined up to the next blank line or a boundary line starting with "--".
			List<string> lines = raw.Replace("\r\n", "\n").Split('\n').ToList();
			int start = lines.FindIndex(l => l.StartsWith("Content-Type: " + contentType));
			Assert.True(start >= 0, raw);
			IEnumerable<string> body = lines.Skip(start).SkipWhile(l => l.Length > 0).Skip(1);
			return Convert.FromBase64String(string.Concat(body.TakeWhile(l => l.Length > 0 && !l.StartsWith("--"))));
		}

		[Fact]
		public void SendsEveryRecipientHeadersAndHtmlBody()
		{
			string subject = Guid.NewGuid().ToString();
			SmtpClient client = this.NewClient(subject);
			client.FromName = "The Sender";
			client.Recipients.Add(new EmailAddress("rcpt@example.com", "Recipient"));
			client.CcAddresses.Add(new EmailAddress("cc@example.com"));
			client.BccAddresses.Add(new EmailAddress("bcc@example.com"));
			client.Priority = MessagePriority.High;
			client.Headers.Add("X-Tracking", "42");
			client.BodyFormat = BodyFormat.Html;
			client.BodyEncoding = Encoding.UTF8;
			client.Body = "<p>Grüße, ünïcode</p>";

			client.Send();

			Dictionary<string, object> message = this.server.WaitFor(subject).Single();
			// The envelope list holds all four addresses, Bcc included, sorted for comparison,
			// while the raw text must not hold the Bcc address at all.
			Assert.Equal(new[] { "bcc@example.com", "cc@example.com", "rcpt@example.com", "to@example.com" }, ((object[])message["to"]).Cast<string>().OrderBy(a => a));
			string raw = this.server.Raw(message);
			Assert.Contains("From: \"The Sender\" <sender@example.com>", raw);
			Assert.Contains("To: to@example.com, \"Recipient\" <rcpt@example.com>", raw);
			Assert.Contains("Cc: cc@example.com", raw);
			Assert.DoesNotContain("bcc@example.com", raw);
			Assert.Contains("X-Priority: 2", raw);
			Assert.Contains("X-Tracking: 42", raw);
			// utf-8 is the WebName of Encoding.UTF8; decoding the part must give back the
			// non-ASCII text unchanged.
			Assert.Equal("<p>Grüße, ünïcode</p>", Encoding.UTF8.GetString(Part(raw, "text/html; charset=utf-8")));
		}

		[Fact]
		public void SendsAttachmentByteForByte()
		{
			string subject = Guid.NewGuid().ToString();
			string file = Path.Combine(Path.GetTempPath(), subject + ".png");
			// All 256 byte values, so any byte changed in transit fails the comparison.
			byte[] bytes = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();
			File.WriteAllBytes(file, bytes);
			SmtpClient client = this.NewClient(subject);
			client.Attachments.Add(file);

			client.Send();

			string raw = this.server.Raw(this.server.WaitFor(subject).Single());
			Assert.Equal(bytes, Part(raw, "image/png"));
			Assert.Equal("plain body", Encoding.Default.GetString(Part(raw, "text/plain")));
		}

		[Fact]
		public void AuthenticatesWithGoodCredentialsAndRefusesAWrongPassword()
		{
			string subject = Guid.NewGuid().ToString();
			SmtpClient client = this.NewClient(subject);
			client.UserName = Smtp4devFixture.UserName;
			client.Password = Smtp4devFixture.Password;
			client.Send();
			this.server.WaitFor(subject);

			// The same client is reused; the server rejects the wrong password with a reply
			// starting 535, which Command puts in the exception message.
			client.Password = "wrong";
			SmtpClientException e = Assert.Throws<SmtpClientException>(() => client.Send());
			Assert.StartsWith("535", e.Message);
		}

		[Fact]
		public void SendsEachMessageOfAnArray()
		{
			string subject = Guid.NewGuid().ToString();
			SmtpClient client = this.NewClient("unused");
			IEmailMessage[] messages = new IEmailMessage[2];
			for (int i = 0; i < messages.Length; i++)
			{
				messages[i] = new EmailMessage();
				messages[i].FromAddress = "sender@example.com";
				messages[i].ToAddress = "to" + i + "@example.com";
				messages[i].Subject = subject;
			}

			client.Send(messages);

			// The client's own subject is not looked for; each array message arrives under the
			// shared GUID subject, one per ToAddress.
			Assert.Equal(new[] { "to0@example.com", "to1@example.com" }, this.server.WaitFor(subject, 2).Select(m => (string)((object[])m["to"])[0]).OrderBy(a => a));
		}

		[Fact]
		public void SendsTheTextOfABodyFile()
		{
			string subject = Guid.NewGuid().ToString();
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "body from a file", Encoding.UTF8);
			SmtpClient client = this.NewClient(subject);
			client.BodyEncoding = Encoding.UTF8;
			client.BodyType = BodyType.File;
			client.Body = file;

			client.Send();

			Assert.Equal("body from a file", Encoding.UTF8.GetString(Part(this.server.Raw(this.server.WaitFor(subject).Single()), "text/plain")));
		}

		[Fact]
		public void RefusesAMessageWithoutSender()
		{
			SmtpClient client = new SmtpClient();
			client.HostName = Smtp4devFixture.Host;
			client.Port = this.server.SmtpPort;
			client.ToAddress = "to@example.com";

			Assert.Throws<SmtpClientException>(() => client.Send());
		}

		[Fact]
		public void FailsOverToTheNextServer()
		{
			string subject = Guid.NewGuid().ToString();
			SmtpClient client = this.NewClient(subject);
			// With Retries of 1, the first server, on a port with nothing listening, gets one
			// attempt before the loop moves on.
			client.Retries = 1;
			client.SmtpServers.Add(Smtp4devFixture.Host, Smtp4devFixture.FreePort());
			client.SmtpServers.Add(Smtp4devFixture.Host, this.server.SmtpPort);

			client.Send();

			this.server.WaitFor(subject);
			// The answering server's index is written back to Index, and HostName and Port follow
			// it, as ToString shows.
			Assert.Equal(1, ((ISmtpClientConnectionArgs)client).Index);
			Assert.Equal(Smtp4devFixture.Host + ":" + this.server.SmtpPort, client.ToString());
		}

		[Fact]
		public void ThrowsWhenNoServerAnswers()
		{
			SmtpClient client = this.NewClient("unused");
			// FreePort gives ports that were free a moment ago, so neither answers and the
			// connection throws after trying both.
			client.SmtpServers.Add(Smtp4devFixture.Host, Smtp4devFixture.FreePort());
			client.SmtpServers.Add(Smtp4devFixture.Host, Smtp4devFixture.FreePort());

			Assert.Throws<SmtpClientConnectionException>(() => client.Send());
		}

		[Fact]
		public void ClonesAndShutsDownAfterASend()
		{
			string subject = Guid.NewGuid().ToString();
			SmtpClient client = this.NewClient(subject);
			client.Send();
			this.server.WaitFor(subject);

			ISmtpClient copy = (ISmtpClient)client.Clone();
			copy.Subject = "changed";
			Assert.Equal(subject, client.Subject);
			Assert.Equal(this.server.SmtpPort, SmtpClient.Synchronized(client, true).Port);

			((ISmtpClient)client).Shutdown();
			Assert.Equal(string.Empty, client.Subject);
			// Shutdown after a send also restores the defaults: empty subject and port 25.
			Assert.Equal(25, client.Port);
		}

		[Fact]
		public void ExampleSendsAMessageWithAnAttachment()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "attached");
			StringWriter output = new StringWriter();
			Console.SetOut(output);

			// Passes the fixture's host and port, a sender, a recipient, the file to attach and
			// the credentials; Main must return 0 and print the server used.
			int exitCode = Example.Program.Main(new[] { Smtp4devFixture.Host, this.server.SmtpPort.ToString(), "example@example.com", "reader@example.com", file, Smtp4devFixture.UserName, Smtp4devFixture.Password });

			Assert.Equal(0, exitCode);
			Assert.Equal("Sent through " + Smtp4devFixture.Host + ":" + this.server.SmtpPort, output.ToString().Trim());
			Dictionary<string, object> message = this.server.WaitFor("Hello from MiroRex.Mail").Single();
			Assert.Equal("example@example.com", message["from"]);
			Assert.Equal(1, message["attachmentCount"]);
		}
	}
}
