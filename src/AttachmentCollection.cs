/*
 * A growable, array-backed list of Attachment objects: items holds the elements, size counts the
 * used slots, and capacity is both the starting array length and the step by which the array
 * grows. Add, Insert and RemoveAt keep the first size slots packed, and most searches, sorts and
 * copies hand that prefix to the matching Array method. Static factories wrap an existing
 * collection in one of three private subclasses that forward to it: one locks on the shared
 * SyncRoot, one refuses every change and one refuses changes of count. A nested enumerator walks
 * an index range through the indexer.
 */
namespace MiroRex.Mail
{
    using System;
	using System.Text;
	using System.Collections;
    using System.ComponentModel;
    using System.Runtime.Serialization.Formatters.Soap;

	[Serializable]
    [CLSCompliant(true)]
    public class AttachmentCollection : ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Number of used slots; items[0] to items[size - 1] hold the elements, and every index
        /// check compares against this, not items.Length.
        /// </summary>
        private int size = 0; 
		/// <summary>
		/// Fixed growth step, set once and added to the array length whenever the array fills, e.g.
		/// 10, then 20, then 30 slots.
		/// </summary>
		private int capacity = 0;

        private Attachment[] items = null;

		/// <summary>
		/// The default starting length and growth step are 10.
		/// </summary>
		public AttachmentCollection()
            : this(10)
		{ 
		}

		public AttachmentCollection(int capacity)
		{
			// A positive capacity is required, so each growth adds at least one slot.
			if (capacity <= 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			this.capacity = capacity;
			this.items = new Attachment[this.capacity];
            this.size = 0;
		}

		/// <summary>
		/// Takes the source's capacity field as the growth step and copies its elements one at a
		/// time through Add, so both collections hold the same Attachment references. The field is
		/// read directly, so a wrapper passed here supplies the value 10 that its implicit base
		/// constructor set.
		/// </summary>
		public AttachmentCollection(AttachmentCollection items)
            : this(items.capacity)
        {        
			foreach (Attachment att in items)
			{
				this.Add(att);
			}
		}

		/// <summary>
		/// Both accessors check against size, so slots allocated past the last element can be
		/// neither read nor written, and the setter never grows the collection.
		/// </summary>
		public virtual Attachment this[int index] 
		{
			get
			{
				if (index < 0 || index >= this.size)
					throw new ArgumentOutOfRangeException();

				return this.items[index]; 
			}
			set
			{
				if (index < 0 || index >= this.size)
					throw new ArgumentOutOfRangeException();

				this.items[index] = value; 
			}
		}

		/// <summary>
		/// Appends at index size and returns that index. With capacity 10 the first ten Adds fill
		/// slots 0 to 9; the eleventh finds size equal to the array length, copies into a 20-slot
		/// array, stores at slot 10 and returns 10.
		/// </summary>
		public virtual int Add(Attachment item)
        {
			if (this.size == this.items.Length)
			{
				Attachment[] array = new Attachment[this.items.Length + this.capacity];	
				Array.Copy(this.items, 0, array, 0, this.size);
				this.items = array;
			}
			this.items[this.size] = item;			
			return this.size++;
        }

		/// <summary>
		/// These overloads build the Attachment first, so a missing file throws
		/// FileNotFoundException before anything is added.
		/// </summary>
		public virtual int Add(string fileName)
        {
            return this.Add(new Attachment(fileName));
        }

        public virtual int Add(string fileName, string contentType)
        {
			return this.Add(new Attachment(fileName, contentType));
        }

        public virtual int Add(string fileName, Encoding encoding)
        {
            return this.Add(new Attachment(fileName, encoding));
        }

        public virtual int Add(string fileName, string contentType, Encoding encoding)
        {
			return this.Add(new Attachment(fileName, contentType, encoding));
        }

		/// <summary>
		/// Each element goes through Add in array order, so a null element is stored as a null
		/// entry.
		/// </summary>
		public virtual void AddRange(Attachment[] items)
        {
			foreach (Attachment att in items)
			{
				this.Add(att);
			}
        }

		/// <summary>
		/// Array.IndexOf matches with Equals, and Attachment declares no override, so only the same
		/// object matches. Only the first match is removed; its former index is returned, or -1
		/// when absent.
		/// </summary>
		public virtual int Remove(Attachment item)
		{
			int index = this.IndexOf(item);
			if (index != -1)
			{
				this.RemoveAt(index);
				return index;
			}		
			return -1;
		}

		public virtual void RemoveAt(int index)
		{
			if ((index < 0) || (index >= this.size))
			{
				throw new ArgumentOutOfRangeException();
			}

			// The pre-decrement makes size the new count before the test, so the shift runs only
			// when later elements exist. With five items, RemoveAt(1) sets size to 4 and copies
			// slots 2 to 4 down to 1 to 3.
			if (index < --this.size)
			{
				Array.Copy(this.items, (index + 1), this.items, index, (this.size - index));
			}
			// The array is reallocated to exactly size slots, dropping the vacated last slot, so
			// the next Add grows again by capacity; removing the only item leaves a zero-length
			// array.
			Attachment[] array = new Attachment[this.size];
			Array.Copy(this.items, 0, array, 0, this.size);
			this.items = array;
		}

        public virtual void Insert(int index, Attachment item)
		{
			// Index must name an existing element, so Insert cannot append or fill an empty
			// collection; Add places an item at index size.
			if (index < 0 || index >= this.size)
			{
				throw new ArgumentOutOfRangeException();
			}

			// Growth matches Add, so a free slot exists at index size for the shift below.
			if (this.size == this.items.Length)
			{
				Attachment[] array = new Attachment[this.items.Length + this.capacity];	
				Array.Copy(this.items, 0, array, 0, this.size);	
				this.items = array;
			}
			if ((index) < this.size)
			{
				// Array.Copy handles the overlap: inserting at 1 into [a, b, c] moves b and c to
				// slots 2 and 3, leaving slot 1 for the item.
				Array.Copy(this.items, index, this.items, index + 1, this.size - index);
			}
			this.items[index] = item;
			++this.size;
        }

		public virtual void InsertRange(int index, Attachment[] items)
        {
			foreach (Attachment att in items)
			{
				// The post-increment keeps input order: InsertRange(1, [x, y]) on [a, b] gives [a,
				// x, b], then [a, x, y, b]. The first insert needs index below size; later ones
				// stay in range because size grows with each.
				this.Insert(index++, att);
			}
        }

		public virtual bool Contains(Attachment item)
        {
			return this.IndexOf(item) != -1;
        }

		public virtual int IndexOf(Attachment item)
        {
            return this.IndexOf(item, 0, this.size);
        }

		public virtual int IndexOf(Attachment item, int startIndex)
        {
			// The count runs to the end of the used part; a startIndex above size gives a negative
			// count, which Array.IndexOf rejects with ArgumentOutOfRangeException.
			return this.IndexOf(item, startIndex, this.size - startIndex);
        }
        
		public virtual int IndexOf(Attachment item, int startIndex, int count)        
        {
			return Array.IndexOf(this.items, item, startIndex, count);
        }

        public virtual int LastIndexOf(Attachment item)
        {
			// Searches backwards from the last element over all size items; Math.Max keeps
			// startIndex at 0 for an empty collection, where a count of 0 makes Array.LastIndexOf
			// return -1.
			return this.LastIndexOf(item, Math.Max(this.size - 1, 0), this.size);
        }

        public virtual int LastIndexOf(Attachment item, int startIndex)
        {
			// A count of startIndex + 1 makes the backward search cover every slot from startIndex
			// down to 0.
			return this.LastIndexOf(item, startIndex, startIndex + 1);
        }

        public virtual int LastIndexOf(Attachment item, int startIndex, int count)        
        {
			return Array.LastIndexOf(this.items, item, startIndex, count);
        }

		public virtual void Reverse()
        {
			// Reverses only the used part, e.g. [a, b, c] becomes [c, b, a]; slots past size are
			// untouched.
			this.Reverse(0, this.size);
        }

		public virtual void Reverse(int index, int count)
        {
            Array.Reverse(this.items, index, count);      
        }

        public virtual void Sort()
        {
			this.Sort(Comparer.Default, 0, this.size);				
        }

		public virtual void Sort(IComparer comparer)
        {
			this.Sort(comparer, 0, this.size);				
        }

		public virtual void Sort(IComparer comparer, int index, int count)
        {            
			// index may equal size only for an empty range, so an empty collection sorts nothing.
			if (index < 0 || index > this.size || count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			// Rejects a range that runs past the last element: with size 5, index 3 and count 3
			// only 2 items remain, so ArgumentException is thrown.
			if (this.size - index < count)
			{
				throw new ArgumentException();
			}

			// Array.Sort is not stable, so items the comparer finds equal may change order.
			Array.Sort(this.items, index, count, comparer);				
        }

		public virtual void Clear()
        {
			// Nulls the used slots so the collection drops its references, but keeps the array
			// length, so later Adds reuse those slots.
			Array.Clear(this.items, 0, this.size);
			this.size = 0;
        }

		public virtual void CopyTo(Array array)
        {
            this.CopyTo(array, 0, 0, this.size);
        }

		public virtual void CopyTo(Array array, int arrayIndex)
        {
            this.CopyTo(array, arrayIndex, 0, this.size);
        }

        public virtual void CopyTo(Array array, int arrayIndex, int index, int count)
        {
            // Same range rule as Sort: with size 4, index 1 allows count 3 but not count 4. Bounds
            // and element type of the target are left to Array.Copy.
            if (this.size - index < count)
			{
				throw new ArgumentException();
			}

			Array.Copy(this.items, index, array, arrayIndex, count);
        }
        
		public virtual object Clone() 
        {
			// Makes a shallow copy: a new collection with the same size, growth step and array
			// length whose slots refer to the same Attachment objects, so a change to an
			// Attachment is seen through both.
			AttachmentCollection clonedItems = new AttachmentCollection();
			
			clonedItems.size = this.size;
			clonedItems.capacity = this.capacity;
			clonedItems.items = new Attachment[this.items.Length];
			Array.Copy(this.items, 0, clonedItems.items, 0, this.size);
			return clonedItems;
        }

		public virtual object[] ToArray()
		{
			object[] array = new object[this.size];
			
			Array.Copy(this.items, 0, array, 0, this.size);
			return array;			
		}
        
		public virtual Array ToArray(Type type)
		{
			// The type must accept Attachment elements, such as typeof(Attachment) or
			// typeof(object); Array.Copy throws for an incompatible element type.
			Array array = Array.CreateInstance(type, this.size); 
			Array.Copy(this.items, 0, array, 0, this.size);
			return array;			
		}

		public virtual IEnumerator GetEnumerator()
        {
			// Covers slots 0 to size - 1 as counted now and reads each item through the indexer
			// when Current is used. Nothing detects changes made meanwhile, so removing items
			// during enumeration can make Current throw ArgumentOutOfRangeException.
			return new AttachmentCollectionEnumerator(this);
        }
        
		public virtual IEnumerator GetEnumerator(int index, int count)
        {
			// The range is not checked here; a bad index or count shows up only when Current
			// reaches the indexer.
			return new AttachmentCollectionEnumerator(this, index, count);
        }

		public static AttachmentCollection Synchronized()
		{            
			// Wraps a fresh collection that nothing else refers to, so every access to it goes
			// through the locking wrapper.
			return new SyncAttachmentCollection(new AttachmentCollection());
		}

        public static AttachmentCollection Synchronized(AttachmentCollection attachmentCollection)
        {            
			return new SyncAttachmentCollection(attachmentCollection);
        }

        public static AttachmentCollection ReadOnly(AttachmentCollection attachmentCollection)
        {            
			// This and FixedSize return views over the same collection, not copies, so changes
			// made through the original show through the wrapper.
			return new ReadOnlyAttachmentCollection(attachmentCollection);
        }

        public static AttachmentCollection FixedSize(AttachmentCollection attachmentCollection)
        {            
			return new FixedSizeAttachmentCollection(attachmentCollection);
        }

		public virtual int Count
		{
			get
			{
				return this.size;
			}
		}

		public virtual int Capacity
		{
			get
			{
				// Reports the growth step, not the array length: after eleven Adds to a default
				// collection, Capacity is 10 while the array holds 20 slots.
				return this.capacity;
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

		public virtual object SyncRoot
		{
			get
			{
				// The collection itself is the lock object; each wrapper returns its inner
				// collection's SyncRoot, so stacked wrappers all lock on the innermost collection.
				return this;
			}
		}

        /// <summary>
        /// Each member holds the shared lock for a single forwarded call, so a sequence such as
        /// Contains then Add is not atomic unless the caller locks SyncRoot around it. Members use
        /// the wrapped collection, not the base fields that the implicit base() call fills with an
        /// empty 10-slot array.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class SyncAttachmentCollection :
                        AttachmentCollection
        {
			private AttachmentCollection attachmentCollection = null;

			private SyncAttachmentCollection()
			{
			}

			internal SyncAttachmentCollection(AttachmentCollection attachmentCollection)
			{
				this.attachmentCollection = attachmentCollection;	
			}

			public override Attachment this[int index] 
			{
				get
				{
					Attachment retVal;
					lock (this.attachmentCollection.SyncRoot)
					{
						retVal = this.attachmentCollection[index];
					}
					return retVal;
				}
				set
				{
					lock (this.attachmentCollection.SyncRoot)
					{
						this.attachmentCollection[index] = value;
					}
				}
			}

			public override int Add(Attachment item)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Add(item);
				}
				return retVal;
            }

			public override int Add(string fileName)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Add(fileName);
				}
				return retVal;
            }

			public override int Add(string fileName, string contentType)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Add(fileName, contentType);
				}
				return retVal;
            }

			public override int Add(string fileName, Encoding encoding)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Add(fileName, encoding);
				}
				return retVal;
            }

			public override int Add(string fileName, string contentType, Encoding encoding)
            {
                int retVal;				
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Add(fileName, contentType, encoding);
				}
				return retVal;
            }

			public override void AddRange(Attachment[] items)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.AddRange(items);
				}
            }

			public override int Remove(Attachment item)
			{
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Remove(item);
				}
				return retVal;
			}

			public override void RemoveAt(int index)
			{
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.RemoveAt(index);
				}
			}

			public override void Insert(int index, Attachment item)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Insert(index, item);
				}
            }

			public override void InsertRange(int index, Attachment[] items)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.InsertRange(index, items);
				}
            }

			public override bool Contains(Attachment item)
            {
				bool retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.Contains(item);
				}
				return retVal;
            }

			public override int IndexOf(Attachment item)
            {
                int retVal;				
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.IndexOf(item);
				}
				return retVal;
            }

			public override int IndexOf(Attachment item, int startIndex)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.IndexOf(item, startIndex);				
				}
				return retVal;
            }
            
			public override int IndexOf(Attachment item, int startIndex, int count)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.IndexOf(item, startIndex, count);
				}
				return retVal;
            }

			public override int LastIndexOf(Attachment item)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.LastIndexOf(item);
				}
				return retVal;
            }

			public override int LastIndexOf(Attachment item, int startIndex)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.LastIndexOf(item, startIndex);
				}
				return retVal;
            }

            public override int LastIndexOf(Attachment item, int startIndex, int count)
            {
				int retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.LastIndexOf(item, startIndex, count);
				}
				return retVal;
            }

			public override void Reverse()
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Reverse();
				}
            }

			public override void Reverse(int index, int count)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Reverse(index, count);
				}
            }

			public override void Sort()
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Sort();				
				}
            }

			public override void Sort(IComparer comparer)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Sort(comparer);
				}
            }

			public override void Sort(IComparer comparer, int index, int count)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Sort(comparer, index, count);
				}
            }

			public override void Clear()
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.Clear();
				}
			}

            public override void CopyTo(Array array) 
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.CopyTo(array);
				}
            }

			public override void CopyTo(Array array, int arrayIndex)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.CopyTo(array, arrayIndex);
				}
            }

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
				lock (this.attachmentCollection.SyncRoot)
				{
					this.attachmentCollection.CopyTo(array, arrayIndex, index, count);
				}
            }

			public override object Clone() 
            {
				object retVal;
				lock (attachmentCollection.SyncRoot)
				{
					// Returns the inner collection's Clone, which for a plain collection is a copy
					// with no locking wrapper.
					retVal = this.attachmentCollection.Clone();				
				}
				return retVal;
            }

			public override object[] ToArray()
			{
				object[] retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.ToArray();			
				}
				return retVal;
			}
        
			public override Array ToArray(Type type)
			{
				Array retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.ToArray(type); 
				}
				return retVal;
			}

			public override System.Collections.IEnumerator GetEnumerator()
            {
				System.Collections.IEnumerator retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					// Only creating the enumerator is locked; walking it runs without the lock, so
					// callers must hold SyncRoot for the whole loop.
					retVal = this.attachmentCollection.GetEnumerator();
				}
				return retVal;
            }
        
			public override System.Collections.IEnumerator GetEnumerator(int index, int count)
            {
				System.Collections.IEnumerator retVal;
				lock (this.attachmentCollection.SyncRoot)
				{
					retVal = this.attachmentCollection.GetEnumerator(index, count); 
				}
				return retVal;
            }

			public override int Count
			{
				get
				{
					int retVal;
					lock (this.attachmentCollection.SyncRoot)
					{
						// Read through the wrapped collection's virtual Count, so a wrapped
						// wrapper reports the items of the collection it wraps.
						retVal = this.attachmentCollection.Count;
					}
					return retVal;
				}
			}

			public override int Capacity
			{
				get
				{
					int retVal;
					lock (this.attachmentCollection.SyncRoot)
					{
						retVal = this.attachmentCollection.Capacity;
					}
					return retVal;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					// These flags come from the collection types, not their contents, so they are
					// read without the lock.
					return this.attachmentCollection.IsReadOnly;
				}
			}

			public override bool IsFixedSize
			{
				get
				{
					return this.attachmentCollection.IsFixedSize;
				}
			}

			public override bool IsSynchronized
			{
				get
				{
					// Reports true whatever the inner collection reports, since every call here
					// takes the lock.
					return true;
				}
			}

			public override object SyncRoot
			{
				get
				{
					return this.attachmentCollection.SyncRoot;
				}
			}
        }

        /// <summary>
        /// Refuses with NotSupportedException each member that would change the elements, their
        /// order or their number, and forwards every read. Changes made through the original
        /// collection are visible here.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class ReadOnlyAttachmentCollection :
                        AttachmentCollection
        {
			private AttachmentCollection attachmentCollection = null;

			private ReadOnlyAttachmentCollection()
			{
			}

			internal ReadOnlyAttachmentCollection(AttachmentCollection attachmentCollection)
			{
				this.attachmentCollection = attachmentCollection;	
			}

			public override Attachment this[int index] 
			{
				get
				{
					return this.attachmentCollection[index];
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			public override int Add(Attachment item)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, string contentType)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, Encoding encoding)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, string contentType, Encoding encoding)
            {
				throw new NotSupportedException();
            }

			public override void AddRange(Attachment[] items)
            {
				throw new NotSupportedException();
            }

			public override int Remove(Attachment item)
			{
				throw new NotSupportedException();
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public override void Insert(int index, Attachment item)
            {
				throw new NotSupportedException();				
            }

			public override void InsertRange(int index, Attachment[] items)
            {
				throw new NotSupportedException();				
            }

			public override bool Contains(Attachment item)
            {
				return this.attachmentCollection.Contains(item);
            }

			public override int IndexOf(Attachment item)
            {
				return this.attachmentCollection.IndexOf(item);
            }

			public override int IndexOf(Attachment item, int startIndex)
            {
				return this.attachmentCollection.IndexOf(item, startIndex);
            }
            
			public override int IndexOf(Attachment item, int startIndex, int count)
            {
				return this.attachmentCollection.IndexOf(item, startIndex, count);
            }

			public override int LastIndexOf(Attachment item)
            {
				return this.attachmentCollection.LastIndexOf(item);
            }

			public override int LastIndexOf(Attachment item, int startIndex)
            {
				return this.attachmentCollection.LastIndexOf(item, startIndex);
            }

            public override int LastIndexOf(Attachment item, int startIndex, int count)
            {
				return this.attachmentCollection.LastIndexOf(item, startIndex, count);
            }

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
				this.attachmentCollection.CopyTo(array);
            }

			public override void CopyTo(Array array, int arrayIndex)
            {
				this.attachmentCollection.CopyTo(array, arrayIndex);
            }

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
				this.attachmentCollection.CopyTo(array, arrayIndex, index, count);
            }

			public override object Clone() 
            {
				// Returns another read-only view of the same inner collection rather than a copy
				// of its elements, so later changes to the original show in both.
				return new ReadOnlyAttachmentCollection(this.attachmentCollection);
            }

			public override object[] ToArray()
			{
				return this.attachmentCollection.ToArray();			
			}
        
			public override Array ToArray(Type type)
			{
				return this.attachmentCollection.ToArray(type); 
			}

			public override System.Collections.IEnumerator GetEnumerator()
            {
				return this.attachmentCollection.GetEnumerator();
            }
        
			public override System.Collections.IEnumerator GetEnumerator(int index, int count)
            {
				return this.attachmentCollection.GetEnumerator(index, count); 
            }

			public override int Count
			{
				get
				{
					return this.attachmentCollection.Count;
				}
			}

			public override int Capacity
			{
				get
				{
					return this.attachmentCollection.Capacity;
				}
			}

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
					return this.attachmentCollection.IsFixedSize;
				}
			}

			public override bool IsSynchronized
			{
				get
				{
					return this.attachmentCollection.IsSynchronized;
				}
			}

			public override object SyncRoot
			{
				get
				{
					return this.attachmentCollection.SyncRoot;
				}
			}
        }

        /// <summary>
        /// Blocks only changes of count: Add, AddRange, Insert, InsertRange, Remove, RemoveAt and
        /// Clear throw NotSupportedException, while the indexer setter, Sort and Reverse pass
        /// through because they keep the number of items.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class FixedSizeAttachmentCollection :
                        AttachmentCollection
        {
			private AttachmentCollection attachmentCollection = null;

			private FixedSizeAttachmentCollection()
			{
			}

			internal FixedSizeAttachmentCollection(AttachmentCollection attachmentCollection)
			{
				this.attachmentCollection = attachmentCollection;	
			}

			public override Attachment this[int index] 
			{
				get
				{
					return this.attachmentCollection[index];
				}
				set
				{
					this.attachmentCollection[index] = value;
				}
			}

			public override int Add(Attachment item)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, string contentType)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, Encoding encoding)
            {
				throw new NotSupportedException();
            }

			public override int Add(string fileName, string contentType, Encoding encoding)
            {
				throw new NotSupportedException();
            }

			public override void AddRange(Attachment[] items)
            {
				throw new NotSupportedException();
            }

			public override int Remove(Attachment item)
			{
				throw new NotSupportedException();
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public override void Insert(int index, Attachment item)
            {
				throw new NotSupportedException();
            }

			public override void InsertRange(int index, Attachment[] items)
            {
				throw new NotSupportedException();
            }

			public override bool Contains(Attachment item)
            {
				return this.attachmentCollection.Contains(item);
            }

			public override int IndexOf(Attachment item)
            {
				return this.attachmentCollection.IndexOf(item);
            }

			public override int IndexOf(Attachment item, int startIndex)
            {
				return this.attachmentCollection.IndexOf(item, startIndex);
            }
            
			public override int IndexOf(Attachment item, int startIndex, int count)
            {
				return this.attachmentCollection.IndexOf(item, startIndex, count);
            }

			public override int LastIndexOf(Attachment item)
            {
				return this.attachmentCollection.LastIndexOf(item);
            }

			public override int LastIndexOf(Attachment item, int startIndex)
            {
				return this.attachmentCollection.LastIndexOf(item, startIndex);
            }

            public override int LastIndexOf(Attachment item, int startIndex, int count)
            {
				return this.attachmentCollection.LastIndexOf(item, startIndex, count);
            }

			public override void Reverse()
            {
				this.attachmentCollection.Reverse();
            }

			public override void Reverse(int index, int count)
            {
				this.attachmentCollection.Reverse(index, count);
            }

			public override void Sort()
            {
				this.attachmentCollection.Sort();				
            }

			public override void Sort(IComparer comparer)
            {
				this.attachmentCollection.Sort(comparer);
            }

			public override void Sort(IComparer comparer, int index, int count)
            {
				this.attachmentCollection.Sort(comparer, index, count);
            }

			public override void Clear()
            {
				throw new NotSupportedException();
            }

            public override void CopyTo(Array array) 
            {
				this.attachmentCollection.CopyTo(array);
            }

			public override void CopyTo(Array array, int arrayIndex)
            {
				this.attachmentCollection.CopyTo(array, arrayIndex);
            }

			public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
				this.attachmentCollection.CopyTo(array, arrayIndex, index, count);
            }

			public override object Clone() 
            {
				// Like the read-only Clone, this makes a new fixed-size view over the same inner
				// collection rather than copying items.
				return new FixedSizeAttachmentCollection(this.attachmentCollection);
            }

			public override object[] ToArray()
			{
				return this.attachmentCollection.ToArray();			
			}
        
			public override Array ToArray(Type type)
			{
				return this.attachmentCollection.ToArray(type); 
			}

			public override System.Collections.IEnumerator GetEnumerator()
            {
				return this.attachmentCollection.GetEnumerator();
            }
        
			public override System.Collections.IEnumerator GetEnumerator(int index, int count)
            {
				return this.attachmentCollection.GetEnumerator(index, count); 
            }

			public override int Count
			{
				get
				{
					return this.attachmentCollection.Count;
				}
			}

			public override int Capacity
			{
				get
				{
					return this.attachmentCollection.Capacity;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return this.attachmentCollection.IsReadOnly;
				}
			}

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
					return this.attachmentCollection.IsSynchronized;
				}
			}

			public override object SyncRoot
			{
				get
				{
					return this.attachmentCollection.SyncRoot;
				}
			}
        }
        
        /// <summary>
        /// Walks a range by position; index runs one ahead of the element Current returns, because
        /// MoveNext tests and then increments it and Current reads index - 1.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class AttachmentCollectionEnumerator : IEnumerator
        {
			private int index = 0;
			private int count = 0;
			private int startIndex = 0;
			/// <summary>
			/// Exclusive end of the range, fixed at construction as index + count.
			/// </summary>
			private int endIndex = 0;
			private AttachmentCollection attachmentCollection = null; 

			private AttachmentCollectionEnumerator()
			{ 
			} 

			internal AttachmentCollectionEnumerator(AttachmentCollection attachmentCollection)
                : this(attachmentCollection, 0, attachmentCollection.size)                
			{ 
			} 

			internal AttachmentCollectionEnumerator(AttachmentCollection attachmentCollection, int index, int count) 
			{ 
				this.attachmentCollection = attachmentCollection; 
				this.index = index; 
				this.count = count; 
				this.startIndex = this.index; 
				this.endIndex = this.index + this.count; 
			}

			void IEnumerator.Reset()
            {
				// Going back to the starting index makes the next MoveNext yield the first item of
				// the range again.
				this.index = this.startIndex; 
			} 

			bool IEnumerator.MoveNext()
            { 
				// For index 2 and count 2 (end 4): the first call sees 2, moves to 3 and Current
				// reads slot 2; the second moves to 4 and reads slot 3; the third sees 4 >= 4 and
				// returns false, still incrementing, so later calls also return false.
				if((this.index)++ >= this.endIndex)
                {
					return false; 
				} 
				
				return true; 
			} 

			object IEnumerator.Current 
			{ 
				get
                {
					// Before the first MoveNext, or after Reset, this reads startIndex - 1, which
					// for a range starting at 0 makes the indexer throw
					// ArgumentOutOfRangeException.
					return this.attachmentCollection[this.index - 1];
				} 
			}
		}
    }
}
