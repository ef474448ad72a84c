/*
 * Builds an SmtpClient from the command-line arguments, sends one message, and returns 2 for too
 * few arguments, 1 when sending throws a client or connection exception, and 0 once sent.
 */
using System;

namespace MiroRex.Mail.Example
{
	/// <summary>
	/// Sends one message: HOST PORT FROM TO [FILE [USERNAME PASSWORD]]. Give "" as FILE to send credentials without an attachment.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.Error.WriteLine("usage: MiroRex.Mail.Example HOST PORT FROM TO [FILE [USERNAME PASSWORD]]");
				return 2;
			}

			SmtpClient client = new SmtpClient();
			client.HostName = args[0];
			client.Port = int.Parse(args[1]);
			client.FromAddress = args[2];
			client.ToAddress = args[3];
			client.Subject = "Hello from MiroRex.Mail";
			client.Body = "This message was sent by the MiroRex.Mail example.";
			if (args.Length > 4 && args[4].Length > 0)
			{
				client.Attachments.Add(args[4]);
			}
			// Credentials are set only when both are present, so a USERNAME given without a
			// PASSWORD (six arguments) is ignored.
			if (args.Length > 6)
			{
				client.UserName = args[5];
				client.Password = args[6];
			}

			try
			{
				client.Send();
			}
			catch (Exception e) when (e is SmtpClientException || e is SmtpClientConnectionException)
			{
				Console.Error.WriteLine("Not sent: " + e.Message);
				return 1;
			}
			Console.WriteLine("Sent through " + client);
			return 0;
		}
	}
}
