/*
 * Holds what SmtpClientConnection reads to connect: a server list, credentials, a single host and
 * port used when the list is empty, a retry count and the index of the server last reached. The
 * constructor and Reset share one set of defaults.
 */
using System;

namespace MiroRex.Mail
{
	/// <summary>
	/// The connection arguments of a MiroRex.Mail.SmtpClient: the servers to try, the credentials and the current server.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public sealed class SmtpClientConnectionArgs : ISmtpClientConnectionArgs
	{
		private SmtpServerCollection smtpServers = null;
		private string userName = null;
		private string password = null;
		private string hostName = null;
		private int port = 0;
		private int retries = 0;
		/// <summary>
		/// Where SmtpClientConnection starts walking SmtpServers; after a successful connect it is
		/// set to the index of the server that answered.
		/// </summary>
		private int index = 0;

		public SmtpClientConnectionArgs()
		{
			this.Reset();
		}

		public void Reset()
		{
			this.smtpServers = new SmtpServerCollection();
			this.userName = null;
			this.password = null;
			this.hostName = "localhost";
			this.port = 25;
			this.retries = 3;
			this.index = 0;
		}

		public object Clone()
		{
			SmtpClientConnectionArgs result = (SmtpClientConnectionArgs)this.MemberwiseClone();
			// MemberwiseClone would share the collection reference, so the clone gets its own
			// collection, and adding a server to it leaves this list unchanged.
			result.smtpServers = (SmtpServerCollection)this.smtpServers.Clone();
			return result;
		}

		public SmtpServerCollection SmtpServers
		{
			get
			{
				return this.smtpServers;
			}
			set
			{
				this.smtpServers = value;
			}
		}

		public string UserName
		{
			get
			{
				return this.userName;
			}
			set
			{
				this.userName = value;
			}
		}

		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		public string HostName
		{
			get
			{
				return this.hostName;
			}
			set
			{
				this.hostName = value;
			}
		}

		public int Port
		{
			get
			{
				return this.port;
			}
			set
			{
				this.port = value;
			}
		}

		public int Retries
		{
			get
			{
				return this.retries;
			}
			set
			{
				this.retries = value;
			}
		}

		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
	}
}
