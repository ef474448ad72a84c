/*
 * Represents a file on disk to be sent with mail, holding its path, MIME content type and text
 * encoding, and reading the whole file back as a Base64 string on request. The constructors and
 * the FileName setter require the file to exist when they run. When no content type is given, one
 * is looked up from the file's extension through SmtpClientBase.GetMimeType.
 */
namespace MiroRex.Mail
{
    using System;
    using System.IO;
    using System.Text;
    using System.Runtime.Serialization.Formatters.Soap;

    [Serializable]
    [CLSCompliant(true)]
    public sealed class Attachment
    {
		private string fileName = null;
		private string contentType = null;    
        private Encoding encoding = null;


		private Attachment()
		{
		}

        /// <summary>
        /// These overloads default to ASCII and, where no type is given, an empty content type,
        /// which makes the main constructor look one up.
        /// </summary>
        public Attachment(string fileName)
            : this(fileName, string.Empty, Encoding.ASCII)
        { 
        }

        public Attachment(string fileName, string contentType)
            : this(fileName, contentType, Encoding.ASCII)
        { 
        }

        public Attachment(string fileName, Encoding encoding)
            : this(fileName, string.Empty, encoding)
        { 
        }

        public Attachment(string fileName, string contentType, Encoding encoding)
        {
			if (!File.Exists(fileName))
            {
                throw new FileNotFoundException();
            }

			this.fileName = fileName;
			// Only an exact empty string triggers the lookup; a null content type is stored as
			// null. FileInfo.Extension keeps the dot, so "report.pdf" passes ".pdf".
			if (contentType == string.Empty)
            {
				contentType = this.GenerateContentType(new FileInfo(fileName).Extension);
            }
			this.contentType = contentType;
            this.encoding = encoding;            
        }

        public string GetFileData()
        {
            try
            {
				MemoryStream data = new MemoryStream();
				// FileShare.None makes other attempts to open the file fail while it is being
				// read.
				using (FileStream mStream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
					byte[] buffer = new byte[1024];
					int numOfBytes = 0;
					do 
					{
						// The loop ends after a Read that returns 0; that last pass writes
						// nothing.
						numOfBytes = mStream.Read(buffer,0,buffer.GetLength(0));
						data.Write(buffer,0,numOfBytes);

						buffer = new byte[1024];
					} 
					while (numOfBytes != 0); 
				}				
				// The file's own bytes go to Base64; every 3 bytes become 4 characters, so 1024
				// bytes give 1368 characters.
				return Convert.ToBase64String(data.ToArray());
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		private string GenerateContentType(string extension)
		{
			try
			{
				return SmtpClientBase.GetMimeType(extension);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				if (File.Exists(value))
                {
					this.fileName = value;
                }
                else
                {
                    throw new FileNotFoundException();
                }
			}
		}

		public string Name
		{
			get
			{
				// Gives only the last path segment, e.g. "docs\a.txt" gives "a.txt", while
				// fileName keeps the full path as given.
				return new FileInfo(this.fileName).Name;
			}
		}

		public string ContentType
		{
			get
			{
				return this.contentType;
			}
			set
			{
				// Any value is stored as given, including null or empty, with no lookup.
				this.contentType = value;
			}
		}

		public long FileSize
		{
			get
			{
				// Read from the file system on each call, so it is the size now rather than when
				// attached.
				return new FileInfo(this.fileName).Length;
			}
		}

		public Encoding Encoding
		{
			get
			{
				return this.encoding;
			}
			set
			{
				// A null encoding is refused here.
				if (value == null)
                {
					throw new ArgumentNullException();
                }
				
                this.encoding = value;
			}
		}
    }
}
