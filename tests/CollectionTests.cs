using System;
using System.IO;
using Xunit;

namespace MiroRex.Mail.Tests
{
	/// <summary>
	/// The four collections are parallel copies of one design: each test runs over all of them.
	/// </summary>
	public class CollectionTests
	{
		private static readonly string File = Path.GetTempFileName();

		private static dynamic New(string kind)
		{
			switch (kind)
			{
				case "Attachment": return new AttachmentCollection();
				case "EmailAddress": return new EmailAddressCollection();
				case "Header": return new HeaderCollection();
				default: return new SmtpServerCollection();
			}
		}

		private static dynamic Item(string kind, int i)
		{
			switch (kind)
			{
				case "Attachment": return new Attachment(File);
				case "EmailAddress": return new EmailAddress("a" + i + "@example.com");
				case "Header": return new Header("X-" + i, "v");
				default: return new SmtpServer("host" + i);
			}
		}

		private static dynamic Wrap(string kind, string wrapper, dynamic collection)
		{
			Type type = Type.GetType("MiroRex.Mail." + kind + "Collection, MiroRex.Mail");
			return type.GetMethod(wrapper, new[] { type }).Invoke(null, new object[] { collection });
		}

		[Theory]
		[InlineData("Attachment")]
		[InlineData("EmailAddress")]
		[InlineData("Header")]
		[InlineData("SmtpServer")]
		public void ReadOnlyAndFixedSizeWrappersRefuseChangesAndPassTheRest(string kind)
		{
			dynamic collection = New(kind);
			dynamic first = Item(kind, 0), second = Item(kind, 1);
			collection.Add(first);
			collection.Add(second);

			dynamic readOnly = Wrap(kind, "ReadOnly", collection);
			Assert.Throws<NotSupportedException>(() => { readOnly.Add(Item(kind, 2)); });
			Assert.Throws<NotSupportedException>(() => { readOnly.Insert(0, Item(kind, 2)); });
			Assert.Throws<NotSupportedException>(() => { readOnly.Remove(first); });
			Assert.Throws<NotSupportedException>(() => { readOnly.RemoveAt(0); });
			Assert.Throws<NotSupportedException>(() => { readOnly.Clear(); });
			Assert.Throws<NotSupportedException>(() => { readOnly[0] = second; });
			Assert.True(readOnly.IsReadOnly);
			Assert.Same(second, readOnly[1]);
			Assert.Equal(1, readOnly.IndexOf(second));

			dynamic fixedSize = Wrap(kind, "FixedSize", collection);
			Assert.Throws<NotSupportedException>(() => { fixedSize.Add(Item(kind, 2)); });
			Assert.Throws<NotSupportedException>(() => { fixedSize.RemoveAt(0); });
			Assert.Throws<NotSupportedException>(() => { fixedSize.Clear(); });
			Assert.True(fixedSize.IsFixedSize);
			fixedSize[0] = second;
			Assert.Same(second, collection[0]);
			Assert.Equal(2, fixedSize.Count);
		}
	}
}
