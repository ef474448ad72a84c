using System;
using System.IO;

namespace MiroRex.Mail
{
	/// <summary>
	/// Summary description for Log.
	/// </summary>
	[CLSCompliant(true)]
	internal sealed class Log
	{
		/// <summary>
		/// All members are static.
		/// </summary>
		private Log()
		{
			// Nobody can instantiate me
		}

		internal static void LogToFile(System.String fileName, System.String text)
		{
			// FileMode.Append creates the file if it is missing. FileShare.None makes a second
			// concurrent open of the same file throw IOException.
			using(StreamWriter f = new StreamWriter(new FileStream(fileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None)))
			{
				f.AutoFlush = true;
				f.WriteLine(text);
			}
		}
	}
}
