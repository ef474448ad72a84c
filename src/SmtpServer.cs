using System;

namespace MiroRex.Mail
{
	/// <summary>
	/// An SMTP server of the MiroRex.Mail.SmtpServerCollection: a host name and a port.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public sealed class SmtpServer
	{
		private string hostName = null;
		private int port = 0;

		// Avoid the default constructor
		private SmtpServer()
		{
		}

		public SmtpServer(string hostName) : this(hostName, 25)
		{
		}

		public SmtpServer(int port) : this("localhost", port)
		{
		}

		public SmtpServer(string hostName, int port)
		{
			this.hostName = hostName;
			this.port = port;
		}

		public string HostName
		{
			get
			{
				return this.hostName;
			}
		}

		public int Port
		{
			get
			{
				return this.port;
			}
		}
	}
}
