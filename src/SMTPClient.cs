/*
 * Acts as a single facade that forwards its connection properties to a held
 * ISmtpClientConnectionArgs and its message properties to a held IEmailMessage, so one object can
 * be configured and then sent. Each Send stores the message, builds a fresh SmtpClientConnection
 * and SmtpClientSender around this client, and starts processing. Any failure that is not one of
 * the library's two exception types is wrapped in SmtpClientException. Args and messages can be
 * saved to and loaded from SOAP files, and Clone makes a deep copy through an in-memory binary
 * round trip. Synchronized returns a nested wrapper whose every member locks on the wrapped
 * client.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

namespace MiroRex.Mail
{
	/// <summary>
	/// The SMTP client class that you can use to send e-mail messages
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public sealed class SmtpClient : ISmtpClient, ISmtpClientConnectionArgs, IEmailMessage, ICloneable
	{

		#region Variables

		/// <summary>
		/// Holds the connection built by the most recent Send. It is null before the first Send and
		/// after Shutdown, and it is kept only so that Shutdown can disconnect it.
		/// </summary>
		private SmtpClientConnection smtpConnection = null;

		/// <summary>
		/// Backing store for HostName, Port, UserName, Password, Retries, SmtpServers and Index;
		/// Shutdown resets it through ISmtpClientConnectionArgs.Reset.
		/// </summary>
		private ISmtpClientConnectionArgs connectionArgs = null;
 
		/// <summary>
		/// The message the parameterless Send delivers and the target of every message property.
		/// Send(IEmailMessage) overwrites it, so after a send the properties reflect the last
		/// message sent.
		/// </summary>
		private IEmailMessage emailMessage = null;

		#endregion Variables

		#region Constructor

		/// <summary>
		/// Starts with a new SmtpClientConnectionArgs, so hostname, port and credentials come from
		/// that class's defaults until they are set.
		/// </summary>
		public SmtpClient() : this(new SmtpClientConnectionArgs())
		{
		
		}

		/// <summary>
		/// The args reference is stored as given, so the caller's object and this client see the
		/// same changes. The message starts as a new EmailMessage.
		/// </summary>
		public SmtpClient(ISmtpClientConnectionArgs connectionArgs)
		{
			this.connectionArgs = connectionArgs;
			this.emailMessage = new EmailMessage();
		}
		#endregion Constructor

		#region Conversion

		/// <summary>
		/// Joins host and port with a colon; for example, HostName "smtp" and Port 25 give
		/// "smtp:25".
		/// </summary>
		public override string ToString()
		{
			return this.HostName + ":" + this.Port;
		}
		#endregion Conversion

		#region Public Methods

		/// <summary>
		/// Wraps the same instance, so the wrapper shares all state with the client passed in.
		/// </summary>
		public static ISmtpClient Synchronized(ISmtpClient smtpClient)
		{
			return Synchronized(smtpClient, false);
		}

		/// <summary>
		/// With copy set to true, the wrapper gets a deep copy from Clone, so later changes made
		/// through the original client do not affect it.
		/// </summary>
		public static ISmtpClient Synchronized(ISmtpClient smtpClient, bool copy)
		{
			if(copy)
			{
				return new SmtpClient.SyncSmtpClient(smtpClient.Clone() as ISmtpClient);
			}
			return new SmtpClient.SyncSmtpClient(smtpClient);
		}
		#region Operations: Send

		/// <summary>
		/// Sends whatever message the properties currently describe.
		/// </summary>
		public void Send()
		{
			Send(emailMessage);
		}

		/// <summary>
		/// The message is stored before the connection is built because SmtpClientConnection and
		/// SmtpClientSender receive this client rather than the message itself.
		/// </summary>
		public void Send(IEmailMessage emailMessage)
		{
			this.emailMessage = emailMessage;
			try
			{
				// Each call creates a new connection and replaces the field; the previous
				// connection is not disconnected here.
				smtpConnection = new SmtpClientConnection(this);
				SmtpClientSender smtpSender = new SmtpClientSender(this, smtpConnection);
				smtpSender.StartProcessing();
			}
			catch(SmtpClientException e)
			{
				throw(e);
			}
			catch(SmtpClientConnectionException e)
			{
				throw(e);
			}
			catch(Exception e)
			{
				// Any other failure is wrapped with the original as its inner exception, so
				// callers only need to catch SmtpClientException and
				// SmtpClientConnectionException.
				throw new SmtpClientException(e.Message, e);
			}
		}

		/// <summary>
		/// Messages are sent one at a time in array order. An exception stops the loop, so the
		/// earlier messages have already gone out and the failed message is left as the current
		/// one.
		/// </summary>
		public void Send(IEmailMessage[] emailMessages)
		{
			foreach(IEmailMessage emailMessage in emailMessages)
			{
				Send(emailMessage);
			}
		}

		#endregion Operations: Send

		#region Operations: Serialization

		/// <summary>
		/// Saves the args this client currently forwards to.
		/// </summary>
		public void SerializeConnectionArgs(String fileName)
		{
			SerializeConnectionArgs(fileName, connectionArgs); 
		}

		public void SerializeConnectionArgs(String fileName, ISmtpClientConnectionArgs connectionArgs)
		{
			// FileMode.Create overwrites an existing file, and FileShare.Read lets other readers
			// open it during the write.
			using(FileStream fs = new FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Serialize(fs, connectionArgs);
				fs.Close();
			}
		}

		/// <summary>
		/// SmtpClientBinder is attached before Deserialize so it controls how types named in the
		/// file are resolved. The `as` cast yields null when the stored object is not connection
		/// args. The result is only returned; assign it through ConnectionArgs to use it.
		/// </summary>
		public ISmtpClientConnectionArgs DeserializeConnectionArgs(String fileName)
		{
			using(FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Binder = new SmtpClientBinder();
				ISmtpClientConnectionArgs connectionArgs = formatter.Deserialize(fs) as ISmtpClientConnectionArgs;
				fs.Close();
				return(connectionArgs);
			}
		}

		/// <summary>
		/// Saves the message currently held, which after a Send is the last message sent.
		/// </summary>
		public void SerializeMailMessage(String fileName)
		{
			SerializeMailMessage(fileName, emailMessage);
		}

		public void SerializeMailMessage(String fileName, IEmailMessage emailMessage)
		{
			using(FileStream fs = new FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Serialize(fs, emailMessage);
				fs.Close();
			}
		}

		/// <summary>
		/// Uses the same binder and cast pattern as DeserializeConnectionArgs. The loaded message
		/// is returned but not installed; assign it through EmailMessage or pass it to Send.
		/// </summary>
		public IEmailMessage DeserializeMailMessage(String fileName)
		{
			using(FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Binder = new SmtpClientBinder();
				IEmailMessage emailMessage = formatter.Deserialize(fs) as IEmailMessage;
				fs.Close();
				return(emailMessage);
			}
		}

		#endregion Operations: Serialization

		#region Operations: Clone

		/// <summary>
		/// Binary serialization copies the whole object graph (args, message and any current
		/// connection), so the clone shares no state with this client. Serialization fails if a
		/// reachable object is not serializable. Position is reset to 0 because writing leaves the
		/// stream at its end, and Deserialize would otherwise read nothing.
		/// </summary>
		public object Clone()
		{
			using(MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(ms, this);
				ms.Position = 0;
				return(formatter.Deserialize(ms));
			}
		}

		#endregion Operations: Clone

		#region Operations: Shutdown

		/// <summary>
		/// Disconnects the latest connection first, then drops it so a second Shutdown does nothing
		/// to it. It then clears the args and the message through the explicit Reset
		/// implementations below.
		/// </summary>
		void ISmtpClient.Shutdown()
		{
			if(smtpConnection != null)
			{
				smtpConnection.Disconnect();
			}
			smtpConnection = null;
			((ISmtpClientConnectionArgs)this).Reset();
			((IEmailMessage)this).Reset();
		}

		#endregion Operations: Shutdown

		#region ISmtpClientConnectionArgs Reset Member

		/// <summary>
		/// Explicit implementation, reachable only through an ISmtpClientConnectionArgs reference
		/// as Shutdown uses it; forwards to the held args.
		/// </summary>
		void ISmtpClientConnectionArgs.Reset()
		{
			connectionArgs.Reset();
		}

		#endregion ISmtpClientConnectionArgs Reset Member

		#region IEmailMessage basic Members

		/// <summary>
		/// Explicit implementation, reachable only through an IEmailMessage reference; forwards to
		/// the held message.
		/// </summary>
		void IEmailMessage.Reset()
		{
			emailMessage.Reset();
		}

		#endregion IEmailMessage basic Members

		#endregion Public Methods

		#region ISmtpClientConnectionArgs Members

		/// <summary>
		/// Returns and replaces the held args' collection itself, so changes made to the returned
		/// collection affect this client directly.
		/// </summary>
		public SmtpServerCollection SmtpServers
		{
			get
			{
				return connectionArgs.SmtpServers;
			}
			set
			{
				connectionArgs.SmtpServers = value;
			}
		}

		public String UserName
		{
			get
			{
				return connectionArgs.UserName; 
			}
			set
			{
				// Null is rejected here before it reaches the args, and UserName, Password and
				// HostName all share this rule; the args object is never asked to handle null.
				if(value != null)
				{
					connectionArgs.UserName = value;
				}
				else
				{
					throw (new ArgumentNullException());
				}
			}
		}

		public String Password
		{
			get
			{
				return connectionArgs.Password;
			}
			set
			{
				if(value != null)
				{
					connectionArgs.Password = value;
				}
				else
				{
					throw (new ArgumentNullException());
				}
			}
		}

		public String HostName
		{
			get
			{
				return connectionArgs.HostName;
			}
			set 
			{
				if(value != null)
				{
					connectionArgs.HostName = value;
				}
				else
				{
					throw (new ArgumentNullException());
				}
			}
		}

		/// <summary>
		/// Port and Retries have no range check at this level; any int is passed straight to the
		/// args.
		/// </summary>
		public int Port
		{
			get
			{
				return connectionArgs.Port;
			}
			set
			{
				connectionArgs.Port = value;
			}
		}

		public int Retries
		{
			get
			{
				return connectionArgs.Retries;
			}
			set
			{
				connectionArgs.Retries = value;
			}
		}


		#region internal

		/// <summary>
		/// Explicit implementation, so Index is absent from SmtpClient's public surface and is
		/// reachable only through the interface.
		/// </summary>
		int ISmtpClientConnectionArgs.Index
		{
			get
			{
				return connectionArgs.Index;
			}
			set
			{
				connectionArgs.Index = value;
			}
		}

		#endregion internal
		#endregion ISmtpClientConnectionArgs Members

		#region IEmailMessage Members

		/// <summary>
		/// Unlike the connection strings, the message properties pass values, including null,
		/// straight to the held message with no check.
		/// </summary>
		public String FromAddress
		{
			get
			{
				return emailMessage.FromAddress;
			}
			set
			{
				emailMessage.FromAddress = value;
			}
		}

		public String FromName
		{
			get
			{
				return emailMessage.FromName;
			}
			set
			{
				emailMessage.FromName = value;
			}
		}

		public String ToAddress
		{
			get
			{
				return emailMessage.ToAddress;
			}
			set
			{
				emailMessage.ToAddress = value;
			}
		}

		public String ToName
		{
			get
			{
				return emailMessage.ToName;
			}
			set
			{
				emailMessage.ToName = value;
			}
		}

		public EmailAddressCollection Recipients
		{
			get
			{
				return emailMessage.Recipients;
			}
			set
			{
				emailMessage.Recipients = value;
			}
		}

		public EmailAddressCollection BccAddresses
		{
			get
			{
				return emailMessage.BccAddresses;
			}
			set
			{
				emailMessage.BccAddresses = value;
			}
		}

		public EmailAddressCollection CcAddresses
		{
			get
			{
				return emailMessage.CcAddresses;
			}
			set
			{
				emailMessage.CcAddresses = value;
			}
		}

		public AttachmentCollection Attachments
		{
			get
			{
				return emailMessage.Attachments;
			}
			set
			{
				emailMessage.Attachments = value;
			}
		}

		public HeaderCollection Headers
		{
			get
			{
				return emailMessage.Headers;
			}
			set
			{
				emailMessage.Headers = value;
			}
		}

		public String Subject
		{
			get
			{
				return emailMessage.Subject;
			}
			set
			{
				emailMessage.Subject = value;
			}
		}

		public String Body
		{
			get
			{
				return emailMessage.Body;
			}
			set
			{
				emailMessage.Body = value;
			}
		}

		public System.Text.Encoding BodyEncoding
		{
			get
			{
				return emailMessage.BodyEncoding;
			}
			set
			{
				emailMessage.BodyEncoding = value;
			}
		}

		public BodyFormat BodyFormat
		{
			get
			{
				return emailMessage.BodyFormat;
			}
			set
			{
				emailMessage.BodyFormat = value;
			}
		}

		public BodyType BodyType
		{
			get
			{
				return emailMessage.BodyType;
			}
			set
			{
				emailMessage.BodyType = value;
			}
		}

		public MessagePriority Priority
		{
			get
			{
				return emailMessage.Priority;
			}
			set
			{
				emailMessage.Priority = value;
			}
		}

		#endregion IEmailMessage Members

		#region ISmtpClient

		/// <summary>
		/// Write-only: it replaces the message object without resetting the old one. Null throws,
		/// so emailMessage stays non-null through this path.
		/// </summary>
		public IEmailMessage EmailMessage
		{
			set
			{ 
				if(value != null)
				{
					this.emailMessage = value;
				}
				else
				{
					throw (new ArgumentNullException());
				}
			}
		}

		/// <summary>
		/// Write-only. It swaps the whole args object, so the connection properties read from the
		/// new object from then on; null throws.
		/// </summary>
		public ISmtpClientConnectionArgs ConnectionArgs
		{
			set
			{
				if(value != null)
				{
					this.connectionArgs = value;
				}
				else
				{
					throw (new ArgumentNullException());
				}
			}
		}

		#endregion

		#region Nested Class: SyncSmtpClient

		/// <summary>
		/// Every member takes a lock on the wrapped client object, so calls through any wrappers
		/// built around the same client run one at a time. Calls made directly on the unwrapped
		/// client take no lock. Collections returned by the getters are plain references, and later
		/// changes to them happen outside the lock.
		/// </summary>
		[Serializable]
		[CLSCompliant(true)]
		private sealed class SyncSmtpClient : ISmtpClient, ISmtpClientConnectionArgs, IEmailMessage, ICloneable
		{
			private ISmtpClient smtpClient = null;

			#region Constructor

			private SyncSmtpClient()
			{
			}

			internal SyncSmtpClient(ISmtpClient smtpClient)
			{
				
					// Stores the reference only; a copy, when wanted, is made by Synchronized
					// before this call.
					this.smtpClient = smtpClient;
			
			}
			#endregion Constructor

			#region Conversion

			public override string ToString()
			{
				return this.smtpClient.ToString();
			}
			#endregion Conversion

			#region ISmtpClient Members

			/// <summary>
			/// The lock is held for the whole send, including connecting and talking to the server,
			/// so other wrapped calls wait until it finishes.
			/// </summary>
			void ISmtpClient.Send()
			{
				lock(this.smtpClient)
				{
					smtpClient.Send();
				}
			}

			void ISmtpClient.Send(IEmailMessage emailMessage)
			{
				lock(this.smtpClient)
				{
					smtpClient.Send(emailMessage);
				}
			}

			void ISmtpClient.Send(IEmailMessage[] emailMessages)
			{
				lock(this.smtpClient)
				{
					smtpClient.Send(emailMessages);
				}
			}
			void ISmtpClient.SerializeConnectionArgs(string fileName)
			{
				lock(this.smtpClient)
				{
					smtpClient.SerializeConnectionArgs(fileName);
				}
			}

			void ISmtpClient.SerializeConnectionArgs(string fileName, ISmtpClientConnectionArgs connectionArgs)
			{
				lock(this.smtpClient)
				{
					smtpClient.SerializeConnectionArgs(fileName, connectionArgs);
				}
			}

			/// <summary>
			/// The result is captured inside the lock and returned after the lock is released.
			/// </summary>
			ISmtpClientConnectionArgs ISmtpClient.DeserializeConnectionArgs(string fileName)
			{
				ISmtpClientConnectionArgs connectionArgs;
				lock(this.smtpClient)
				{
					connectionArgs = smtpClient.DeserializeConnectionArgs(fileName);
				}
				return(connectionArgs);
			}

			void ISmtpClient.SerializeMailMessage(string fileName)
			{
				lock(this.smtpClient)
				{
					smtpClient.SerializeMailMessage(fileName);
				}
			}

			void ISmtpClient.SerializeMailMessage(string fileName, IEmailMessage emailMessage)
			{
				lock(this.smtpClient)
				{
					smtpClient.SerializeMailMessage(fileName, emailMessage);
				}
			}

			IEmailMessage ISmtpClient.DeserializeMailMessage(string fileName)
			{
				IEmailMessage emailMessage;
				lock(this.smtpClient)
				{
					emailMessage = smtpClient.DeserializeMailMessage(fileName);
				}
				return(emailMessage);
			}

			/// <summary>
			/// Returns the wrapped client's clone, which for an SmtpClient is an unwrapped copy;
			/// pass it to Synchronized again if it needs locking.
			/// </summary>
			public object Clone()
			{
				object clone;
				lock(this.smtpClient)
				{
					clone = smtpClient.Clone();
				}
				return(clone);
			}

			/// <summary>
			/// Disconnects and resets the wrapped client under the lock, so no wrapped Send can run
			/// between those steps.
			/// </summary>
			void ISmtpClient.Shutdown()
			{
				lock(this.smtpClient)
				{
					smtpClient.Shutdown();
				}
			}

			#endregion

			#region ISmtpClientConnectionArgs Members

			/// <summary>
			/// The cast reaches the wrapped client's explicit Reset, which plain ISmtpClient calls
			/// cannot see; it throws InvalidCastException if the client does not implement this
			/// interface.
			/// </summary>
			void ISmtpClientConnectionArgs.Reset()
			{
				lock(this.smtpClient)
				{
					((ISmtpClientConnectionArgs) smtpClient).Reset();
				}
			}

			#endregion ISmtpClientConnectionArgs Members

			#region IEmailMessage basic Members

			void IEmailMessage.Reset()
			{
				lock(this.smtpClient)
				{
					((IEmailMessage) smtpClient).Reset();
				}
			}

			#endregion IEmailMessage basic Members

			#region ISmtpClientConnectionArgs Members

			/// <summary>
			/// Only the read or write of the reference is locked; edits to the returned collection
			/// are not.
			/// </summary>
			SmtpServerCollection ISmtpClientConnectionArgs.SmtpServers
			{
				get
				{
					SmtpServerCollection smtpServers;
					lock(this.smtpClient)
					{
						smtpServers = smtpClient.SmtpServers;
					}
					return(smtpServers);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.SmtpServers = value;
					}
				}
			}

			String ISmtpClientConnectionArgs.UserName
			{
				get
				{
					String userName;
					lock(this.smtpClient)
					{
						userName = smtpClient.UserName;
					}
					return(userName);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.UserName = value;
					}
				}
			}

			String ISmtpClientConnectionArgs.Password
			{
				get
				{
					String password;
					lock(this.smtpClient)
					{
						password = smtpClient.Password;
					}
					return(password);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Password = value;
					}
				}
			}

			String ISmtpClientConnectionArgs.HostName
			{
				get
				{
					String hostName;
					lock(this.smtpClient)
					{
						hostName = smtpClient.HostName;
					}
					return(hostName);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.HostName = value;
					}
				}
			}

			int ISmtpClientConnectionArgs.Port
			{
				get
				{
					int port;
					lock(this.smtpClient)
					{
						port = smtpClient.Port;
					}
					return(port);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Port = value;
					}
				}
			}

			int ISmtpClientConnectionArgs.Retries
			{
				get
				{
					int retries;
					lock(this.smtpClient)
					{
						retries = smtpClient.Retries;
					}
					return(retries);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Retries = value;
					}
				}
			}

			/// <summary>
			/// Index is read and written through ISmtpClient, the same way as the public connection
			/// properties.
			/// </summary>
			int ISmtpClientConnectionArgs.Index
			{
				get
				{
					int index;
					lock(this.smtpClient)
					{
						index = smtpClient.Index;
					}
					return(index);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Index = value;
					}
				}
			}
			#endregion ISmtpClientConnectionArgs Members

			#region IEmailMessage Members

			/// <summary>
			/// Message properties follow the same pattern: read into a local under the lock, or
			/// write under the lock, with nulls passed through to the wrapped client.
			/// </summary>
			String IEmailMessage.FromAddress
			{
				get
				{
					String fromAddress;
					lock(this.smtpClient)
					{
						fromAddress = smtpClient.FromAddress;
					}
					return(fromAddress);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.FromAddress = value;
					}
				}
			}

			String IEmailMessage.FromName
			{
				get
				{
					String fromName;
					lock(this.smtpClient)
					{
						fromName = smtpClient.FromName;
					}
					return(fromName);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.FromName = value;
					}
				}
			}

			String IEmailMessage.ToAddress
			{
				get
				{
					String toAddress;
					lock(this.smtpClient)
					{
						toAddress = smtpClient.ToAddress;
					}
					return(toAddress);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.ToAddress = value;
					}
				}
			}

			String IEmailMessage.ToName
			{
				get
				{
					String toName;
					lock(this.smtpClient)
					{
						toName = smtpClient.ToName;
					}
					return(toName);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.ToName = value;
					}
				}
			}

			EmailAddressCollection IEmailMessage.Recipients
			{
				get
				{
					EmailAddressCollection recipients;
					lock(this.smtpClient)
					{
						recipients = smtpClient.Recipients;
					}
					return(recipients);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Recipients = value;
					}
				}
			}

			EmailAddressCollection IEmailMessage.BccAddresses
			{
				get
				{
					EmailAddressCollection bccAddresses;
					lock(this.smtpClient)
					{
						bccAddresses = smtpClient.BccAddresses;
					}
					return(bccAddresses);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.BccAddresses = value;
					}
				}
			}

			EmailAddressCollection IEmailMessage.CcAddresses
			{
				get
				{
					EmailAddressCollection ccAddresses;
					lock(this.smtpClient)
					{
						ccAddresses = smtpClient.CcAddresses;
					}
					return(ccAddresses);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.CcAddresses = value;
					}
				}
			}

			AttachmentCollection IEmailMessage.Attachments
			{
				get
				{
					AttachmentCollection attachments;
					lock(this.smtpClient)
					{
						attachments = smtpClient.Attachments;
					}
					return(attachments);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Attachments = value;
					}
				}
			}

			HeaderCollection IEmailMessage.Headers
			{
				get
				{
					HeaderCollection headers;
					lock(this.smtpClient)
					{
						headers = smtpClient.Headers;
					}
					return(headers);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Headers = value;
					}
				}
			}

			String IEmailMessage.Subject
			{
				get
				{
					String subject;
					lock(this.smtpClient)
					{
						subject = smtpClient.Subject;
					}
					return(subject);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Subject = value;
					}
				}
			}

			String IEmailMessage.Body
			{
				get
				{
					String body;
					lock(this.smtpClient)
					{
						body = smtpClient.Body;
					}
					return(body);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Body = value;
					}
				}
			}

			System.Text.Encoding IEmailMessage.BodyEncoding
			{
				get
				{
					System.Text.Encoding bodyEncoding;
					lock(this.smtpClient)
					{
						bodyEncoding = smtpClient.BodyEncoding;
					}
					return(bodyEncoding);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.BodyEncoding = value;
					}
				}
			}

			BodyFormat IEmailMessage.BodyFormat
			{
				get
				{
					BodyFormat bodyFormat;
					lock(this.smtpClient)
					{
						bodyFormat = smtpClient.BodyFormat;
					}
					return(bodyFormat);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.BodyFormat = value;
					}
				}
			}

			BodyType IEmailMessage.BodyType
			{
				get
				{
					BodyType bodyType;
					lock(this.smtpClient)
					{
						bodyType = smtpClient.BodyType;
					}
					return(bodyType);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.BodyType = value;
					}
				}
			}

			MessagePriority IEmailMessage.Priority
			{
				get
				{
					MessagePriority priority;
					lock(this.smtpClient)
					{
						priority = smtpClient.Priority;
					}
					return(priority);
				}
				set
				{
					lock(this.smtpClient)
					{
						smtpClient.Priority = value;
					}
				}
			}

			#endregion IEmailMessage Members

			#region ISmtpClient

			/// <summary>
			/// Write-only, like the wrapped property; the replacement happens under the lock, so no
			/// wrapped Send can see a half-finished swap.
			/// </summary>
			IEmailMessage ISmtpClient.EmailMessage
			{
				set
				{ 
					lock(this.smtpClient)
					{
						this.smtpClient.EmailMessage = value;
					}
		}
			}

			/// <summary>
			/// Swaps the wrapped client's args under the lock. The wrapped client's own null check
			/// still applies.
			/// </summary>
			ISmtpClientConnectionArgs ISmtpClient.ConnectionArgs
			{
				set
				{
					lock(this.smtpClient)
					{
						this.smtpClient.ConnectionArgs = value;
					}
		}
			}

			#endregion
		}

		#endregion Nested Class: SyncSmtpClient
	}
}
