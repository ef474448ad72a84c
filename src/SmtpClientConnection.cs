using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace MiroRex.Mail
{
	/// <summary>
	/// The TCP connection to the SMTP server that the connection arguments name, failing over along the server list.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	internal sealed class SmtpClientConnection
	{
		[NonSerialized]
		private TcpClient tcpClient = null;

		[NonSerialized]
		private StreamReader reader = null;

		internal SmtpClientConnection(ISmtpClientConnectionArgs connectionArgs)
		{
			SmtpServerCollection smtpServers = connectionArgs.SmtpServers;
			if (smtpServers.Count == 0)
			{
				if (!this.Connect(connectionArgs.HostName, connectionArgs.Port, connectionArgs.Retries))
				{
					throw new SmtpClientConnectionException("Could not connect to " + connectionArgs.HostName + ":" + connectionArgs.Port);
				}
				return;
			}

			StringBuilder tried = new StringBuilder();
			for (int i = 0; i < smtpServers.Count; i++)
			{
				// The list is tried from the current server on, wrapping round to its start.
				int index = (connectionArgs.Index + i) % smtpServers.Count;
				SmtpServer smtpServer = smtpServers[index];
				if (this.Connect(smtpServer.HostName, smtpServer.Port, connectionArgs.Retries))
				{
					connectionArgs.Index = index;
					connectionArgs.HostName = smtpServer.HostName;
					connectionArgs.Port = smtpServer.Port;
					return;
				}
				tried.Append(i == 0 ? " " : ", ").Append(smtpServer.HostName).Append(':').Append(smtpServer.Port);
			}
			throw new SmtpClientConnectionException("Could not connect to any SMTP server:" + tried);
		}

		private bool Connect(string hostName, int port, int retries)
		{
			for (int attempt = 0; attempt < Math.Max(retries, 1); attempt++)
			{
				try
				{
					this.tcpClient = new TcpClient(hostName, port);
					this.reader = new StreamReader(this.tcpClient.GetStream(), Encoding.UTF8);
					return true;
				}
				catch (SocketException)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Writes one command line; the CRLF is added here.
		/// </summary>
		internal void WriteLine(string line)
		{
			byte[] buffer = Encoding.UTF8.GetBytes(line + "\r\n");
			this.tcpClient.GetStream().Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Reads one whole reply: the "250-" lines of a multi-line reply up to its "250 " line.
		/// </summary>
		internal string ReadReply()
		{
			StringBuilder reply = new StringBuilder();
			string line;
			do
			{
				line = this.reader.ReadLine();
				if (line == null)
				{
					throw new IOException("The SMTP server closed the connection");
				}
				reply.Append(line).Append("\r\n");
			}
			while (line.Length > 3 && line[3] == '-');
			return reply.ToString().TrimEnd();
		}

		internal void Disconnect()
		{
			if (this.tcpClient != null)
			{
				this.tcpClient.Close();
				this.tcpClient = null;
			}
		}
	}
}
