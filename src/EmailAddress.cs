/*
 * Holds one email address with an optional display name, checking the address against a loose
 * pattern whenever a constructor or the Address setter stores it. The name is stored as given,
 * without any check.
 */
namespace MiroRex.Mail
{
	using System;
	using System.Text.RegularExpressions;

	[Serializable]
	[CLSCompliant(true)]
	public sealed class EmailAddress : ICloneable
	{
		private string emailAddress = null;
		private string name = null;

		// Avoid the default constructor
		private EmailAddress()
		{
		}

		public EmailAddress(string emailAddress): this(emailAddress, string.Empty)
		{
		}

		public EmailAddress(string emailAddress, string name)
		{
			this.ValidateAddress(emailAddress);

			this.emailAddress = emailAddress;
			this.name = name;
		}

		private void ValidateAddress(string emailAddress)
		{
			if (!Regex.IsMatch(emailAddress, @"[\w-]+@[\w-]+\.", RegexOptions.Compiled | RegexOptions.Singleline))
			{
				throw new SmtpClientException("Invalid email address");
			}
		}

		// Avoid c++ hidden name warning
		object ICloneable.Clone()
		{
			return new EmailAddress(this.emailAddress, this.name);
		}

		public string Address
		{
			get
			{
				return this.emailAddress;
			}

			set
			{
				this.ValidateAddress(value);

				this.emailAddress = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				this.name = value;
			}
		}

	}
}
