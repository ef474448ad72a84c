using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace MiroRex.Mail.Tests
{
	/// <summary>
	/// Starts the real smtp4dev (from the repo's tool manifest) on free loopback ports, and reads what it received.
	/// </summary>
	public sealed class Smtp4devFixture : IDisposable
	{
		public const string Host = "127.0.0.1";
		public const string UserName = "tester";
		public const string Password = "secret";

		private readonly Process process;
		private readonly string web;

		public int SmtpPort { get; }

		public Smtp4devFixture()
		{
			this.SmtpPort = FreePort();
			int webPort = FreePort();
			this.web = "http://" + Host + ":" + webPort;
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, ".config", "dotnet-tools.json")))
			{
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			}
			this.process = Process.Start(new ProcessStartInfo("dotnet",
				"tool run smtp4dev -- --smtpport=" + this.SmtpPort + " --urls=" + this.web + " --bindaddress=" + Host
				+ " --db= --imapport= --pop3port= --nousersettings --user=" + UserName + "=" + Password + " --smtpallowanycredentials-")
			{
				WorkingDirectory = root,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			});
			// Its output is read and dropped, so it never blocks on a full pipe.
			this.process.BeginOutputReadLine();
			this.process.BeginErrorReadLine();

			DateTime deadline = DateTime.Now.AddSeconds(120);
			while (true)
			{
				try
				{
					using (new TcpClient(Host, this.SmtpPort))
					{
					}
					this.Messages();
					return;
				}
				catch (Exception) when (DateTime.Now < deadline && !this.process.HasExited)
				{
					Thread.Sleep(250);
				}
			}
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// The received messages: id, from, to, subject, ...
		/// </summary>
		public List<Dictionary<string, object>> Messages()
		{
			using (WebClient client = new WebClient())
			{
				var page = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(client.DownloadString(this.web + "/api/messages?pageSize=1000"));
				return ((object[])page["results"]).Cast<Dictionary<string, object>>().ToList();
			}
		}

		/// <summary>
		/// Waits for the messages with this subject, and returns them once there are as many as expected.
		/// </summary>
		public List<Dictionary<string, object>> WaitFor(string subject, int count = 1)
		{
			for (int i = 0; ; i++)
			{
				List<Dictionary<string, object>> found = this.Messages().Where(m => (string)m["subject"] == subject).ToList();
				if (found.Count >= count || i == 40)
				{
					Assert.Equal(count, found.Count);
					return found;
				}
				Thread.Sleep(250);
			}
		}

		/// <summary>
		/// The message as it was received, headers and all.
		/// </summary>
		public string Raw(Dictionary<string, object> message)
		{
			using (WebClient client = new WebClient())
			{
				return client.DownloadString(this.web + "/api/messages/" + message["id"] + "/raw");
			}
		}

		public void Dispose()
		{
			// smtp4dev ends with the "dotnet tool run" process that started it on SIGTERM.
			Process.Start("kill", "-TERM " + this.process.Id).WaitForExit();
			this.process.WaitForExit(10000);
		}
	}

	[CollectionDefinition("smtp4dev")]
	public sealed class Smtp4devCollection : ICollectionFixture<Smtp4devFixture>
	{
	}
}
