/*
 * Runs the same checks over the attachment, address, header and server collections through dynamic
 * calls, so one test body covers each type. New and Item build a collection and an item per kind;
 * Wrap reaches the static ReadOnly, FixedSize and Synchronized methods by reflection on the
 * collection type named after the kind.
 */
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
		/// <summary>
		/// One temporary file serves every Attachment item; Item ignores i for that kind, yet each
		/// call still returns a new object.
		/// </summary>
		private static readonly string File = Path.GetTempFileName();

		private static dynamic New(string kind, int capacity = 10)
		{
			switch (kind)
			{
				case "Attachment": return new AttachmentCollection(capacity);
				case "EmailAddress": return new EmailAddressCollection(capacity);
				case "Header": return new HeaderCollection(capacity);
				default: return new SmtpServerCollection(capacity);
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
			// GetMethod picks the overload taking exactly that collection type, from the assembly
			// named MiroRex.Mail.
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
			dynamic collection = New(kind, 4);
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
			Assert.Throws<NotSupportedException>(() => { readOnly.Reverse(); });
			Assert.Throws<NotSupportedException>(() => { readOnly.Sort(); });
			Assert.True(readOnly.IsReadOnly);
			Assert.Same(second, readOnly[1]);
			Assert.Equal(1, readOnly.IndexOf(second));

			dynamic fixedSize = Wrap(kind, "FixedSize", collection);
			Assert.Throws<NotSupportedException>(() => { fixedSize.Add(Item(kind, 2)); });
			Assert.Throws<NotSupportedException>(() => { fixedSize.RemoveAt(0); });
			Assert.Throws<NotSupportedException>(() => { fixedSize.Clear(); });
			Assert.True(fixedSize.IsFixedSize);
			// A fixed-size wrapper still allows replacing an item by index, and the change reaches
			// the underlying collection.
			fixedSize[0] = second;
			Assert.Same(second, collection[0]);
			Assert.Equal(2, fixedSize.Count);

			// Wrappers nest, and Count and Capacity still come from the collection at the bottom.
			dynamic nested = Wrap(kind, "ReadOnly", Wrap(kind, "FixedSize", Wrap(kind, "Synchronized", readOnly)));
			Assert.Equal(2, nested.Count);
			Assert.Equal(collection.Capacity, nested.Capacity);
		}

		[Theory]
		[InlineData("Attachment")]
		[InlineData("EmailAddress")]
		[InlineData("Header")]
		[InlineData("SmtpServer")]
		public void CloneHoldsItsOwnItems(string kind)
		{
			dynamic collection = New(kind);
			for (int i = 0; i < 25; i++)
			{
				collection.Add(Item(kind, i));
			}

			dynamic clone = collection.Clone();
			// 25 items exceed the starting capacity of 10, so the collection has grown before
			// cloning; 10 more in the clone make 35 while the original stays at 25, both holding
			// the same item objects.
			for (int i = 0; i < 10; i++)
			{
				clone.Add(Item(kind, i));
			}

			Assert.Same(collection[24], clone[24]);
			Assert.Equal(35, clone.Count);
			Assert.Equal(25, collection.Count);
		}

		[Theory]
		[InlineData("Attachment")]
		[InlineData("EmailAddress")]
		[InlineData("Header")]
		[InlineData("SmtpServer")]
		public void SearchesForwardAndBackwardFromAStartIndex(string kind)
		{
			dynamic collection = New(kind);
			dynamic[] items = new dynamic[10];
			for (int i = 0; i < 20; i++)
			{
				// Items 10 to 19 repeat items 0 to 9, so each sits at i and i+10. Searching
				// forward from 11 finds items[5] at 15; backward from 12 finds items[3] at 3;
				// items[8] sits at 8 and 18, both past a backward search from 7, giving -1.
				collection.Add(i < 10 ? items[i] = Item(kind, i) : items[i - 10]);
			}

			Assert.Equal(5, collection.IndexOf(items[5]));
			Assert.Equal(15, collection.IndexOf(items[5], 11));
			Assert.Equal(13, collection.LastIndexOf(items[3]));
			Assert.Equal(3, collection.LastIndexOf(items[3], 12));
			Assert.Equal(-1, collection.LastIndexOf(items[8], 7));
		}

		[Theory]
		[InlineData("Attachment")]
		[InlineData("EmailAddress")]
		[InlineData("Header")]
		[InlineData("SmtpServer")]
		public void EmptyCollectionContainsNothingAndSorts(string kind)
		{
			dynamic collection = New(kind);

			// Contains(null) on an empty collection is false, and both Sort overloads must accept
			// zero items.
			Assert.False(collection.Contains(null));
			collection.Sort();
			collection.Sort(System.Collections.Comparer.Default);
			Assert.Equal(0, collection.Count);
		}
	}
}
