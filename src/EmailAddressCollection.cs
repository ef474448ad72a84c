/*
 * Keeps EmailAddress references in a growable array whose first size slots hold the items; the
 * array grows by a fixed step and shrinks to exact length on removal. Static factories wrap an
 * existing collection in nested subclasses that forward calls to it. One wrapper locks on the
 * wrapped collection's SyncRoot, one refuses every change, and one refuses only changes to the
 * item count. Wrappers share the wrapped instance's state, so changes made through the original
 * show through every wrapper. Enumerators fix their index range when created and read each item
 * through the indexer.
 */
namespace MiroRex.Mail
{
	using System.Collections;

	using System;

	[Serializable]
	[CLSCompliant(true)]
	public class EmailAddressCollection : ICollection, ICloneable
	{
		#region Private member-variables

		/// <summary>
		/// Number of stored items; slots from size up to the array's end are unused.
		/// </summary>
		private int size;

		/// <summary>
		/// Both the initial array length and the number of slots each growth adds; it is set only
		/// by the constructor and Clone.
		/// </summary>
		private int capacity;

		// Items of this collection
		private EmailAddress[] items = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts with ten slots and grows in steps of ten.
		/// </summary>
		public EmailAddressCollection(): this(10)
		{
		}

		/// <summary>
		/// Capacity must be positive because Add takes size modulo it and grows the array by it;
		/// zero would make that modulo divide by zero.
		/// </summary>
		public EmailAddressCollection(int capacity)
		{
			if (capacity <= 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			this.capacity = capacity;

			// Allocate the array with the specified capacity
			items = new EmailAddress[this.capacity];

			// Size (number of elements) in this collection
			size = 0;
		}

		/// <summary>
		/// Takes the source's growth step and adds its items in enumeration order; the EmailAddress
		/// objects are shared, not copied.
		/// </summary>
		public EmailAddressCollection(EmailAddressCollection items): this(items.capacity)
		{
			foreach (EmailAddress item in items)
			{
				Add(item);
			}
		}

		#endregion

		#region Public methods

		#region Write methods

		/// <summary>
		/// Only indices below Count are valid, even though the array may have spare slots; the
		/// setter replaces an item without checking it.
		/// </summary>
		public virtual EmailAddress this[int index]
		{
			get
			{
				if ((index < 0) || (index >= size)) 
				{
					throw new ArgumentOutOfRangeException();
				}

				return items[index];
			}

			set
			{
				if ((index < 0) || (index >= size)) 
				{
					throw new ArgumentOutOfRangeException();
				}

				items[index] = value;
			}
		}

		/// <summary>
		/// Returns the new item's index, which is the old size. The array grows by capacity slots
		/// when size is a multiple of capacity or the array is full; with capacity 10, an array
		/// trimmed to 3 items by RemoveAt grows to 13 slots on the next Add.
		/// </summary>
		public virtual int Add(EmailAddress item)
		{
			if ((size % capacity) == 0 || size == items.Length)
			{
				// Buffer overflowed; re-allocate the array
				EmailAddress[] buffer = new EmailAddress[items.Length + capacity];
				// Only the first size slots hold items, so only they are copied.
				Array.Copy(items, 0, buffer, 0, size);
				items = buffer;
			}

			// Store the item
			items[size] = item;

			// Increment size count by 1
			return size++;
		}

		/// <summary>
		/// Builds an EmailAddress with an empty name, so an invalid address throws before anything
		/// is stored.
		/// </summary>
		public virtual int Add(string emailAddress)
		{
			return this.Add(new EmailAddress(emailAddress));
		}

		public virtual int Add(string emailAddress, string name)
		{
			return this.Add(new EmailAddress(emailAddress, name));
		}

		/// <summary>
		/// Adds items one at a time, so an exception part way through leaves the earlier items
		/// stored.
		/// </summary>
		public virtual void AddRange(EmailAddress[] items)
		{
			foreach (EmailAddress item in items)
			{
				Add(item);
			}
		}

		/// <summary>
		/// Matches by reference, since EmailAddress does not override Equals; returns the index the
		/// item had, or -1 when it is absent.
		/// </summary>
		public virtual int Remove(EmailAddress item)
		{
			int index = IndexOf(item);

			if (index != -1)
			{
				RemoveAt(index);
				return index;
			}

			return -1;
		}

		/// <summary>
		/// Items after index move one slot left, then the array is replaced by one exactly size
		/// long, so the next Add always grows it again. Example: size 4, RemoveAt(1) moves items 2
		/// and 3 to slots 1 and 2, leaving size 3 and a 3-slot array.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			// Check for out of range indexes
			if ((index < 0) || (index >= size)) 
			{
				throw new ArgumentOutOfRangeException();
			}

			// Size is decremented first, so size - index is the count of items after the removed
			// one; removing the last item skips the shift.
			if (index < --size)
			{
				Array.Copy(items, index + 1, items, index, size - index);
			}

			EmailAddress[] buffer = new EmailAddress[size];
			Array.Copy(items, 0, buffer, 0, size);
			items = buffer;
		}

		/// <summary>
		/// Index must name an existing item, so this cannot insert into an empty collection or
		/// after the last item; Add covers those cases. Items from index on move one slot right and
		/// size grows by one.
		/// </summary>
		public virtual void Insert(int index, EmailAddress item)
		{
			// Check for out of range indexes
			if ((index < 0) || (index >= size)) 
			{
				throw new ArgumentOutOfRangeException();
			}

			// Same growth rule as Add, so a free slot exists at size before the shift uses it.
			if ((size % capacity) == 0 || size == items.Length)
			{
				// Buffer overflowed; re-allocate the array
				EmailAddress[] buffer = new EmailAddress[items.Length + capacity];
				Array.Copy(items, 0, buffer, 0, size);
				items = buffer;
			}

			if (index < size)
			{
				// Copying within one array is handled by Array.Copy as if through a temporary
				// buffer, so the overlapping right shift does not overwrite items before they
				// move.
				Array.Copy(items, index, items, index + 1, size - index);
			}

			items[index] = item;
			++size;
		}

		/// <summary>
		/// Each item goes after the one inserted before it, so the input order is kept: inserting
		/// [x, y] at 2 puts x at 2 and y at 3. Every single insert still needs its index to be
		/// below the current size.
		/// </summary>
		public virtual void InsertRange(int index, EmailAddress[] items)
		{
			foreach (EmailAddress item in items)
			{
				Insert(index++, item);
			}
		}

		public virtual bool Contains(EmailAddress item)
		{
			return IndexOf(item) != -1;
		}

		/// <summary>
		/// Searches only the used slots, so the spare null slots past size are never matched.
		/// </summary>
		public virtual int IndexOf(EmailAddress item)
		{
			return IndexOf(item, 0, size);
		}

		public virtual int IndexOf(EmailAddress item, int startIndex)
		{
			// Covers startIndex through the last item.
			return IndexOf(item, startIndex, size - startIndex);
		}

		public virtual int IndexOf(EmailAddress item, int startIndex, int count)
		{
			// Array.IndexOf compares with Equals, which for EmailAddress means the same instance.
			return Array.IndexOf(items, item, startIndex, count);
		}

		public virtual int LastIndexOf(EmailAddress item)
		{
			// Searches backward from the last item over all size items; with size 0 it passes
			// start 0 and count 0, giving Array.LastIndexOf an empty range.
			return LastIndexOf(item, Math.Max(size - 1, 0), size);
		}

		public virtual int LastIndexOf(EmailAddress item, int startIndex)
		{
			// Searches backward from startIndex down to the first item, hence the count startIndex
			// + 1: startIndex 4 covers indices 4, 3, 2, 1 and 0.
			return this.LastIndexOf(item, startIndex, startIndex + 1);
		}

		public virtual int LastIndexOf(EmailAddress item, int startIndex, int count)
		{
			return Array.LastIndexOf(items, item, startIndex, count);
		}

		public virtual void Reverse()
		{
			// Covers exactly the used slots 0 to size - 1.
			this.Reverse(0, size);
		}

		public virtual void Reverse(int index, int count)
		{
			Array.Reverse(items, index, count);
		}

		public virtual void Sort()
		{
			// Sorts the used slots with Comparer.Default, which orders elements through
			// IComparable.
			Sort(Comparer.Default, 0, size);
		}

		public virtual void Sort(IComparer comparer)
		{
			Sort(comparer, 0, size);
		}

		/// <summary>
		/// Index must point at an existing item, or at size for an empty range, and the range must end
		/// within size. With size 5 and index 3, count may be at most 2.
		/// </summary>
		public virtual void Sort(IComparer comparer, int index, int count)
		{
			// Check for invalid parameters passed
			if ((index < 0) || (index > size) || (count < 0))
			{
				throw new ArgumentOutOfRangeException();
			}

			// A bad start or a negative count gets ArgumentOutOfRangeException above; a range
			// running past the last item gets ArgumentException here instead.
			if ((size - index) < count)
			{
				throw new ArgumentException();
			}

			Array.Sort(items, index, count, comparer);
		}

		public virtual void Clear()
		{
			// Nulls the used slots so the collection drops its references but keeps the array
			// length; since 0 is a multiple of capacity, the next Add grows the array by capacity.
			Array.Clear(items, 0, size);
			size = 0;
		}

		public virtual void CopyTo(Array array)
		{
			// Copies all items to the start of the target array.
			this.CopyTo(array, 0, 0, size);
		}

		public virtual void CopyTo(Array array, int arrayIndex)
		{
			this.CopyTo(array, arrayIndex, 0, size);
		}

		public virtual void CopyTo(Array array, int arrayIndex, int index, int count)
		{
			// Only the end of the source range is checked here; other bad arguments surface from
			// Array.Copy.
			if ((size - index) < count)
			{
				throw new ArgumentException();
			}

			Array.Copy(this.items, index, array, arrayIndex, count);
		}

		/// <summary>
		/// Shallow copy: the new collection gets its own array of the same length but holds the
		/// same EmailAddress instances. The array allocated by the default constructor is replaced.
		/// </summary>
		public virtual object Clone()
		{
			EmailAddressCollection result = new EmailAddressCollection();

			result.size = this.size;
			result.capacity = this.capacity;
			result.items = new EmailAddress[this.items.Length];

			// Only the used slots are copied; the rest of the new array stays null.
			Array.Copy(items, 0, result.items, 0, size);

			return result;
		}

		#endregion

		#region Read methods

		/// <summary>
		/// Returns a new array exactly Count long that holds the same instances.
		/// </summary>
		public virtual object[] ToArray()
		{
			object[] result = new object[size];

			Array.Copy(items, 0, result, 0, size);

			return result;
		}

		public virtual Array ToArray(Type type)
		{
			// The type must accept EmailAddress values, such as typeof(EmailAddress) or
			// typeof(object), or Array.Copy throws.
			Array result = Array.CreateInstance(type, size);

			Array.Copy(items, 0, result, 0, size);

			return result;
		}

		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator's range is fixed to the size at this moment.
			return new EmailAddressCollectionEnumerator(this);
		}

		public virtual IEnumerator GetEnumerator(int index, int count)
		{
			return new EmailAddressCollectionEnumerator(this, index, count);
		}

		#endregion

		#region Static methods

		public static EmailAddressCollection Synchronized()
		{
			// Wraps a new empty collection with the default capacity of 10.
			return new SyncEmailAddressCollection(new EmailAddressCollection());
		}

		public static EmailAddressCollection Synchronized(EmailAddressCollection emailAddressCollection)
		{
			// The wrapper shares the given collection's state; calls made on the original directly
			// take no lock.
			return new SyncEmailAddressCollection(emailAddressCollection);
		}

		public static EmailAddressCollection ReadOnly(EmailAddressCollection emailAddressCollection)
		{
			// Changes made through the original collection stay visible through the read-only
			// wrapper.
			return new ReadOnlyEmailAddressCollection(emailAddressCollection);
		}

		public static EmailAddressCollection FixedSize(EmailAddressCollection emailAddressCollection)
		{
			// Items can still be replaced, reversed or sorted through the wrapper, but not added
			// or removed.
			return new FixedSizeEmailAddressCollection(emailAddressCollection);
		}

		#endregion

		#region Property methods

		public virtual int Count
		{
			get
			{
				return size;
			}
		}

		/// <summary>
		/// Reports the growth step, not the current array length.
		/// </summary>
		public virtual int Capacity
		{
			get
			{
				return capacity;
			}
		}

		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The collection itself serves as the lock object; each wrapper returns its wrapped
		/// collection's root, so every layer locks the same object.
		/// </summary>
		public virtual object SyncRoot
		{
			get
			{
				return this;
			}
		}

		#endregion

		#endregion

		#region Nested sealed classes

		#region SyncEmailAddressCollection

		/// <summary>
		/// Forwards each call to the wrapped collection while holding a lock on its SyncRoot, so
		/// calls from different threads through wrappers of one collection run one at a time.
		/// </summary>
		[Serializable]
		[CLSCompliant(true)]
		private sealed class SyncEmailAddressCollection : EmailAddressCollection
		{
			#region Private member-variables

			/// <summary>
			/// Every override forwards to this collection; the fields inherited from the base class
			/// are not read by the overrides.
			/// </summary>
			private EmailAddressCollection emailAddressCollection = null;

			#endregion

			#region Constructors

			// Avoid default constructor
			private SyncEmailAddressCollection()
			{
			}

			internal SyncEmailAddressCollection(EmailAddressCollection emailAddressCollection)
			{
				this.emailAddressCollection = emailAddressCollection;
			}

			#endregion

			#region Public methods

			#region Write methods

			public override EmailAddress this[int index]
			{
				get
				{
					EmailAddress result;
					lock (emailAddressCollection.SyncRoot)
					{
						result = emailAddressCollection[index];
					}
					return result;
				}

				set
				{
					lock (emailAddressCollection.SyncRoot)
					{
						emailAddressCollection[index] = value;
					}
				}
			}

			/// <summary>
			/// Each overload forwards to the same overload of the wrapped collection, so the string
			/// forms build and validate the EmailAddress inside the lock.
			/// </summary>
			public override int Add(EmailAddress item)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Add(item);
				}
				return result;
			}

			public override int Add(string emailAddress)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Add(emailAddress);
				}
				return result;
			}

			public override int Add(string emailAddress, string name)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Add(emailAddress, name);
				}
				return result;
			}

			/// <summary>
			/// The whole range is added under one lock, so other calls through the wrapper cannot
			/// interleave with it.
			/// </summary>
			public override void AddRange(EmailAddress[] items)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.AddRange(items);
				}
			}

			public override int Remove(EmailAddress item)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Remove(item);
				}
				return result;
			}

			public override void RemoveAt(int index)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.RemoveAt(index);
				}
			}

			public override void Insert(int index, EmailAddress item)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Insert(index, item);
				}
			}

			/// <summary>
			/// As with AddRange, all inserts happen under a single lock.
			/// </summary>
			public override void InsertRange(int index, EmailAddress[] items)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.InsertRange(index, items);
				}
			}

			public override bool Contains(EmailAddress item)
			{
				bool result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Contains(item);
				}
				return result;
			}

			public override int IndexOf(EmailAddress item)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.IndexOf(item);
				}
				return result;
			}

			public override int IndexOf(EmailAddress item, int startIndex)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.IndexOf(item, startIndex);
				}
				return result;
			}

			public override int IndexOf(EmailAddress item, int startIndex, int count)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.IndexOf(item, startIndex, count);
				}
				return result;
			}

			public override int LastIndexOf(EmailAddress item)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.LastIndexOf(item);
				}
				return result;
			}

			public override int LastIndexOf(EmailAddress item, int startIndex)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.LastIndexOf(item, startIndex);
				}
				return result;
			}

			public override int LastIndexOf(EmailAddress item, int startIndex, int count)
			{
				int result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.LastIndexOf(item, startIndex, count);
				}
				return result;
			}

			public override void Reverse()
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Reverse();
				}
			}

			public override void Reverse(int index, int count)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Reverse(index, count);
				}
			}

			public override void Sort()
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Sort();
				}
			}

			public override void Sort(IComparer comparer)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Sort(comparer);
				}
			}

			public override void Sort(IComparer comparer, int index, int count)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Sort(comparer, index, count);
				}
			}

			public override void Clear()
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.Clear();
				}
			}

			public override void CopyTo(Array array)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.CopyTo(array);
				}
			}

			public override void CopyTo(Array array, int arrayIndex)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.CopyTo(array, arrayIndex);
				}
			}

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				lock (emailAddressCollection.SyncRoot)
				{
					emailAddressCollection.CopyTo(array, arrayIndex, index, count);
				}
			}

			/// <summary>
			/// Returns whatever the wrapped collection's Clone produces; the copy is not wrapped
			/// again, so it has no lock.
			/// </summary>
			public override object Clone()
			{
				object result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.Clone();
				}
				return result;
			}

			#endregion

			#region Read methods

			public override object[] ToArray()
			{
				object[] result;

				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.ToArray();
				}

				return result;
			}

			public override Array ToArray(Type type)
			{
				Array result;

				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.ToArray(type);
				}

				return result;
			}

			/// <summary>
			/// The lock covers only creating the enumerator; MoveNext and Current later read the
			/// wrapped collection without it, so a loop stays consistent only if the caller holds
			/// SyncRoot around it.
			/// </summary>
			public override IEnumerator GetEnumerator()
			{
				IEnumerator result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.GetEnumerator();
				}
				return result;
			}

			public override IEnumerator GetEnumerator(int index, int count)
			{
				IEnumerator result;
				lock (emailAddressCollection.SyncRoot)
				{
					result = emailAddressCollection.GetEnumerator(index, count);
				}
				return result;
			}

			#endregion

			#region Property methods

			public override int Count
			{
				get
				{
					int result;
					// Reads through Count, so an override of Count in the wrapped object is
					// used.
					lock (this.emailAddressCollection.SyncRoot)
					{
						result = this.emailAddressCollection.Count;
					}
					return result;
				}
			}

			public override int Capacity
			{
				get
				{
					int result;
					lock (this.emailAddressCollection.SyncRoot)
					{
						result = emailAddressCollection.Capacity;
					}
					return result;
				}
			}

			/// <summary>
			/// Read without the lock, passing through the wrapped collection's answer, so a
			/// synchronized read-only collection still reports read-only.
			/// </summary>
			public override bool IsReadOnly
			{
				get
				{
					return emailAddressCollection.IsReadOnly;
				}
			}

			public override bool IsFixedSize
			{
				get
				{
					return emailAddressCollection.IsFixedSize;
				}
			}

			/// <summary>
			/// Always true here, whatever the wrapped collection reports.
			/// </summary>
			public override bool IsSynchronized
			{
				get
				{
					return true;
				}
			}

			/// <summary>
			/// The same object the wrapper locks on, so code that locks it excludes the wrapper's
			/// calls.
			/// </summary>
			public override object SyncRoot
			{
				get
				{
					return emailAddressCollection.SyncRoot;
				}
			}

			#endregion

			#endregion
		}

		#endregion

		#region ReadOnlyEmailAddressCollection

		/// <summary>
		/// Calls that add, remove, replace, reorder or clear items throw NotSupportedException. All
		/// reads go to the wrapped collection.
		/// </summary>
		[Serializable]
		[CLSCompliant(true)]
		private sealed class ReadOnlyEmailAddressCollection : EmailAddressCollection
		{
			#region Private member-variables

			/// <summary>
			/// Shared with the caller, so the collection can still change through the original
			/// reference, and those changes show here.
			/// </summary>
			private EmailAddressCollection emailAddressCollection = null;

			#endregion

			#region Constructors

			// Avoid the default constructor
			private ReadOnlyEmailAddressCollection()
			{
			}

			internal ReadOnlyEmailAddressCollection(EmailAddressCollection emailAddressCollection)
			{
				this.emailAddressCollection = emailAddressCollection;
			}

			#endregion

			#region Public methods

			#region Write methods

			public override EmailAddress this[int index]
			{
				get
				{
					return emailAddressCollection[index];
				}

				set
				{
					throw new NotSupportedException();
				}
			}

			public override int Add(EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override int Add(string emailAddress)
			{
				throw new NotSupportedException();
			}

			public override int Add(string emailAddress, string name)
			{
				throw new NotSupportedException();
			}

			public override void AddRange(EmailAddress[] items)
			{
				throw new NotSupportedException();
			}

			public override int Remove(EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public override void Insert(int index, EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override void InsertRange(int index, EmailAddress[] items)
			{
				throw new NotSupportedException();
			}

			public override bool Contains(EmailAddress item)
			{
				return emailAddressCollection.Contains(item);
			}

			public override int IndexOf(EmailAddress item)
			{
				return emailAddressCollection.IndexOf(item);
			}

			public override int IndexOf(EmailAddress item, int startIndex)
			{
				return emailAddressCollection.IndexOf(item, startIndex);
			}

			public override int IndexOf(EmailAddress item, int startIndex, int count)
			{
				return emailAddressCollection.IndexOf(item, startIndex, count);
			}

			public override int LastIndexOf(EmailAddress item)
			{
				return emailAddressCollection.LastIndexOf(item);
			}

			public override int LastIndexOf(EmailAddress item, int startIndex)
			{
				return emailAddressCollection.LastIndexOf(item, startIndex);
			}

			public override int LastIndexOf(EmailAddress item, int startIndex, int count)
			{
				return emailAddressCollection.LastIndexOf(item, startIndex, count);
			}

			/// <summary>
			/// Refused, so the wrapped collection's order cannot change through this wrapper.
			/// </summary>
			public override void Reverse()
			{
				throw new NotSupportedException();
			}

			public override void Reverse(int index, int count)
			{
				throw new NotSupportedException();
			}

			public override void Sort()
			{
				throw new NotSupportedException();
			}

			public override void Sort(IComparer comparer)
			{
				throw new NotSupportedException();
			}

			public override void Sort(IComparer comparer, int index, int count)
			{
				throw new NotSupportedException();
			}

			public override void Clear()
			{
				throw new NotSupportedException();
			}

			public override void CopyTo(Array array)
			{
				emailAddressCollection.CopyTo(array);
			}

			public override void CopyTo(Array array, int arrayIndex)
			{
				emailAddressCollection.CopyTo(array, arrayIndex);
			}

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				emailAddressCollection.CopyTo(array, arrayIndex, index, count);
			}

			/// <summary>
			/// Makes a second read-only view of the same collection rather than copying its items.
			/// </summary>
			public override object Clone()
			{
				return new ReadOnlyEmailAddressCollection(emailAddressCollection);
			}

			#endregion

			#region Read methods

			public override object[] ToArray ()
			{
				return emailAddressCollection.ToArray();
			}

			public override Array ToArray(Type type)
			{
				return emailAddressCollection.ToArray(type);
			}

			public override IEnumerator GetEnumerator()
			{
				return emailAddressCollection.GetEnumerator();
			}

			public override IEnumerator GetEnumerator(int index, int count)
			{
				return emailAddressCollection.GetEnumerator(index, count);
			}

			#endregion

			#region Property methods

			public override int Count
			{
				get
				{
					return this.emailAddressCollection.Count;
				}
			}

			public override int Capacity
			{
				get
				{
					return emailAddressCollection.Capacity;
				}
			}

			/// <summary>
			/// Always read-only here; IsFixedSize and IsSynchronized come from the wrapped
			/// collection.
			/// </summary>
			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override bool IsFixedSize
			{
				get
				{
					return emailAddressCollection.IsFixedSize;
				}
			}

			public override bool IsSynchronized
			{
				get
				{
					return emailAddressCollection.IsSynchronized;
				}
			}

			public override object SyncRoot
			{
				get
				{
					return emailAddressCollection.SyncRoot;
				}
			}

			#endregion

			#endregion
		}

		#endregion

		#region FixedSizeEmailAddressCollection

		/// <summary>
		/// Forwards reads, item replacement, Reverse and Sort to the wrapped collection, and throws
		/// NotSupportedException for each call that would change the item count, including Clear.
		/// </summary>
		[Serializable]
		[CLSCompliant(true)]
		private sealed class FixedSizeEmailAddressCollection : EmailAddressCollection
		{
			#region Private member-variables
			private EmailAddressCollection emailAddressCollection = null;
			#endregion

			#region Constructors

			// Avoid default constructor
			private FixedSizeEmailAddressCollection()
			{
			}

			internal FixedSizeEmailAddressCollection(EmailAddressCollection emailAddressCollection)
			{
				this.emailAddressCollection = emailAddressCollection;
			}

			#endregion

			#region Public methods

			#region Write methods

			/// <summary>
			/// Replacing an item keeps the count, so the setter passes through.
			/// </summary>
			public override EmailAddress this[int index]
			{
				get
				{
					return emailAddressCollection[index];
				}

				set
				{
					emailAddressCollection[index] = value;
				}
			}

			public override int Add(EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override int Add(string emailAddress)
			{
				throw new NotSupportedException();
			}

			public override int Add(string emailAddress, string name)
			{
				throw new NotSupportedException();
			}

			public override void AddRange(EmailAddress[] items)
			{
				throw new NotSupportedException();
			}

			public override int Remove(EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public override void Insert(int index, EmailAddress item)
			{
				throw new NotSupportedException();
			}

			public override void InsertRange(int index, EmailAddress[] items)
			{
				throw new NotSupportedException();
			}

			public override bool Contains(EmailAddress item)
			{
				return emailAddressCollection.Contains(item);
			}

			public override int IndexOf(EmailAddress item)
			{
				return emailAddressCollection.IndexOf(item);
			}

			public override int IndexOf(EmailAddress item, int startIndex)
			{
				return emailAddressCollection.IndexOf(item, startIndex);
			}

			public override int IndexOf(EmailAddress item, int startIndex, int count)
			{
				return emailAddressCollection.IndexOf(item, startIndex, count);
			}

			public override int LastIndexOf(EmailAddress item)
			{
				return emailAddressCollection.LastIndexOf(item);
			}

			public override int LastIndexOf(EmailAddress item, int startIndex)
			{
				return emailAddressCollection.LastIndexOf(item, startIndex);
			}

			public override int LastIndexOf(EmailAddress item, int startIndex, int count)
			{
				return emailAddressCollection.LastIndexOf(item, startIndex, count);
			}

			public override void Reverse()
			{
				emailAddressCollection.Reverse();
			}

			public override void Reverse(int index, int count)
			{
				emailAddressCollection.Reverse(index, count);
			}

			public override void Sort()
			{
				emailAddressCollection.Sort();
			}

			public override void Sort(IComparer comparer)
			{
				emailAddressCollection.Sort(comparer);
			}

			public override void Sort(IComparer comparer, int index, int count)
			{
				emailAddressCollection.Sort(comparer, index, count);
			}

			public override void Clear()
			{
				throw new NotSupportedException();
			}

			public override void CopyTo(Array array)
			{
				emailAddressCollection.CopyTo(array);
			}

			public override void CopyTo(Array array, int arrayIndex)
			{
				emailAddressCollection.CopyTo(array, arrayIndex);
			}

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				emailAddressCollection.CopyTo(array, arrayIndex, index, count);
			}

			public override object Clone()
			{
				// Like the read-only wrapper, returns another view of the same collection.
				return new FixedSizeEmailAddressCollection(emailAddressCollection);
			}

			#endregion

			#region Read methods

			public override object[] ToArray()
			{
				return emailAddressCollection.ToArray();
			}

			public override Array ToArray(Type type)
			{
				return emailAddressCollection.ToArray(type);
			}

			public override IEnumerator GetEnumerator()
			{
				return emailAddressCollection.GetEnumerator();
			}

			public override IEnumerator GetEnumerator(int index, int count)
			{
				return emailAddressCollection.GetEnumerator(index, count);
			}

			#endregion

			#region Property methods

			public override int Count
			{
				get
				{
					return this.emailAddressCollection.Count;
				}
			}

			public override int Capacity
			{
				get
				{
					return emailAddressCollection.Capacity;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return emailAddressCollection.IsReadOnly;
				}
			}

			/// <summary>
			/// Always true here; IsReadOnly comes from the wrapped collection, so a fixed-size
			/// wrapper over a read-only one reports both.
			/// </summary>
			public override bool IsFixedSize
			{
				get
				{
					return true;
				}
			}

			public override bool IsSynchronized
			{
				get
				{
					return emailAddressCollection.IsSynchronized;
				}
			}

			public override object SyncRoot
			{
				get
				{
					return emailAddressCollection.SyncRoot;
				}
			}

			#endregion

			#endregion
		}

		#endregion

		#region EmailAddressCollectionEnumerator

		/// <summary>
		/// Walks a fixed index range of one collection, reading each item through its indexer.
		/// </summary>
		[Serializable]
		[CLSCompliant(true)]
		private sealed class EmailAddressCollectionEnumerator : IEnumerator
		{
			#region Private member-variables

			/// <summary>
			/// One past the current item's position after MoveNext, which is why Current reads
			/// index - 1.
			/// </summary>
			private int index;

			private int count;

			private int startIndex;

			/// <summary>
			/// Exclusive end of the range, fixed at construction: items added later are not
			/// visited, and after removals Current throws once it reaches an index at or past the
			/// new Count.
			/// </summary>
			private int endIndex;

			private EmailAddressCollection emailAddressCollection = null;

			#endregion

			#region Constructors

			// Avoid the default constructor
			private EmailAddressCollectionEnumerator()
			{
			}

			/// <summary>
			/// Covers every item present when the enumerator is made, read from the size field
			/// directly.
			/// </summary>
			internal EmailAddressCollectionEnumerator(EmailAddressCollection emailAddressCollection): this(emailAddressCollection, 0, emailAddressCollection.size)
			{
			}

			/// <summary>
			/// Index and count are not checked here; an out-of-range item surfaces only when
			/// Current reads it through the indexer.
			/// </summary>
			internal EmailAddressCollectionEnumerator(EmailAddressCollection emailAddressCollection, int index, int count)
			{
				this.emailAddressCollection = emailAddressCollection;

				this.index = index;
				this.count = count;

				this.startIndex = this.index;
				this.endIndex = this.index + this.count;
			}

			#endregion

			#region Public methods

			void IEnumerator.Reset()
			{
				// Returns to before the first item of the range, so the next MoveNext starts over.
				this.index = this.startIndex;
			}

			bool IEnumerator.MoveNext()
			{
				// Compares first, then increments: for the range 0 to 2 the calls return true,
				// true, false, leaving index at 1, 2, 3, so Current reads items 0 and 1 after the
				// first two calls.
				if (this.index++ >= this.endIndex)
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			object IEnumerator.Current
			{
				get
				{
					// Before the first MoveNext this reads index startIndex - 1, which the indexer
					// rejects when startIndex is 0.
					return this.emailAddressCollection[this.index - 1];
				}
			}

			#endregion
		}

		#endregion

		#endregion
	}
}
