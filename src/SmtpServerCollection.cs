using System;
using System.Collections;

namespace MiroRex.Mail
{
    /// <summary>
    /// An array list collection of MiroRex.Mail.SmtpServer's.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    public class SmtpServerCollection : ICollection, ICloneable
    {
        /// <summary>
        /// The number of SMTP servers currently contained in the collection.
        /// </summary>
        private int size;
        /// <summary>
        /// The number of SMTP servers the collection can currently hold.
        /// </summary>
        private int capacity;

        /// <summary>
        /// Creates a new instance of MiroRex.Mail.SmtpServerCollection, with a default capacity of ten (10) items.
        /// </summary>
        public SmtpServerCollection() : this(10) { }
        /// <summary>
        /// The MiroRex.Mail.SmtpServer collection array.
        /// </summary>
        private SmtpServer[] items = null;
        /// <summary>
        /// Creates a new instance of MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="capacity">Default capacity for the collection.</param>
        public SmtpServerCollection(int capacity)
        {
            // A capacity of zero would make the modulo growth test in Add and Insert divide by
            // zero, so only positive values are accepted.
            if (capacity <= 0)
                {
                throw new ArgumentOutOfRangeException();
                }
            // The capacity is kept as the growth step: each time the array grows, it grows by this
            // many slots.
            this.capacity = capacity;
            // The array starts with exactly capacity slots, and size counts only the slots in use.
            items = new SmtpServer[this.capacity];
            size = 0;
        }
        /// <summary>
        /// Creates a new instance of MiroRex.Mail.SmtpServerCollection using the specified MiroRex.Mail.SmtpServerCollection as a template.
        /// </summary>
        /// <param name="items">An instance of MiroRex.Mail.SmtpServerCollection.</param>
        public SmtpServerCollection(SmtpServerCollection items) : this(items.capacity)
        {
            // The source is walked with its own enumerator, which reads each item through the
            // source's indexer.
            foreach (SmtpServer smtpServer in items)
            {
                Add(smtpServer);
            }
        }
        /// <summary>
        /// Gets or sets the SMTP server at the specified index.
        /// </summary>
        public virtual SmtpServer this[int index]
        {
            get
            {
                // Only slots below size hold items. Slots from size up to the array length are
                // spare, so they are rejected even though the array has room for them.
                if ((index < 0) || (index >= size))
                {
                    throw new ArgumentOutOfRangeException();
                }
                return items[index];
            }

            set
            {
                // A set can only replace an existing item. It can never append, so Add or Insert
                // must be used to grow the list.
                if ((index < 0) || (index >= size))
                {
                    throw new ArgumentOutOfRangeException();
                }
                items[index] = value;
            }
        }
        /// <summary>
        /// Adds an object to the end of the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to be added to the end of the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <returns>The MiroRex.Mail.SmtpServerCollection index at which the value has been added.</returns>
        public virtual int Add(SmtpServer item)
        {
            // The array grows whenever size is a multiple of capacity, including when size is
            // zero. With capacity 10, the first Add grows the array from 10 to 20 slots. Adds at
            // size 10, 20 and 30 then grow it to 30, 40 and 50.
            if ((size % capacity) == 0)
            {
                SmtpServer[] tempItems = new SmtpServer[items.Length + capacity];
                // Only the first size slots are copied, because the rest are empty.
                Array.Copy(items, 0, tempItems, 0, size);
                items = tempItems;
            }
            items[size] = item;
            // The slot index is returned before size is incremented, so the first item returns 0.
            // A null item is stored and counted like any other item.
            return size++;
        }
        /// <summary>
        /// Adds an SMTP server to the end of the Mail.SmtpServers collection.
        /// </summary>
        /// <param name="hostName">SMTP server host name to be added.</param>
        /// <returns></returns>
        public virtual int Add(string hostName)
        {
            // Builds a new SmtpServer from the host name, and then follows the same growth rules
            // as Add(SmtpServer).
            return Add(new SmtpServer(hostName));
        }
        /// <summary>
        /// Adds an SMTP server to the end of the Mail.SmtpServers collection.
        /// </summary>
        /// <param name="port">SMTP server port to be added.</param>
        /// <returns></returns>
        public virtual int Add(int port)
        {
            return Add(new SmtpServer(port));
        }
        /// <summary>
        /// Adds an SMTP server to the end of the Mail.SmtpServers collection.
        /// </summary>
        /// <param name="hostName">SMTP server host name to be added.</param>
        /// <param name="port">SMTP server port to be added.</param>
        /// <returns></returns>
        public virtual int Add(string hostName, int port)
        {
            return Add(new SmtpServer(hostName, port));
        }
        /// <summary>
        /// Adds the objects of an ICollection to the end of the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="items">The MiroRex.Mail.SmtpServers to be added to the end of the MiroRex.Mail.SmtpServerCollection array.</param>
        public virtual void AddRange(SmtpServer[] items)
        {
            // Each element goes through Add, so nulls are appended and the array can grow several
            // times during one call. A null array throws before anything is added.
            foreach (SmtpServer item in items)
            {
                Add(item);
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific MiroRex.Mail.SmtpServer from the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to remove from the MiroRex.Mail.SmtpServerCollection. The value can be a null.</param>
        /// <returns>The MiroRex.Mail.SmtpServerCollection index where the first occurance was removed.</returns>
        public virtual int Remove(SmtpServer item)
        {
            // Only the first match is removed. Later duplicates stay in the collection.
            int index = IndexOf(item);
            if (index != -1)
            {
                RemoveAt(index);
                return index;
            }
            else
            {
                // -1 means nothing matched, and the collection is left unchanged.
                return -1;
            }
        }
        /// <summary>
        /// Removes the MiroRex.Mail.SmtpServer at the specified MiroRex.Mail.SmtpServerCollection index.
        /// </summary>
        /// <param name="index">The zero-based index of the MiroRex.Mail.SmtpServer to remove.</param>
        public virtual void RemoveAt(int index)
        {
            if ((index < 0) || (index >= size))
            {
                throw new ArgumentOutOfRangeException();
            }
            // Size is decremented before the comparison, so the comparison uses the new count. If
            // the removed item was the last one, no items need to shift.
            if (index < --size)
            {
                // Shifts the items after the index left by one slot. With size 5 and index 2, size
                // becomes 4 and the two items at 3 and 4 move to 2 and 3.
                Array.Copy(items, index + 1, items, index, size - index);
            }
            // Clears the slot that was the old last position, so the array keeps no reference to
            // the item that moved out of it.
            items[size] = null;
        }
        /// <summary>
        /// Inserts an MiroRex.Mail.SmtpServer item at the specified index.
        /// </summary>
        /// <param name="index">The MiroRex.Mail.SmtpServerCollection index at which the item has to be inserted.</param>
        /// <param name="item">The MiroRex.Mail.SmtpServer to insert. The value can be null.</param>
        public virtual void Insert(int index, SmtpServer item)
        {
            // The index must point at an existing item. An empty collection therefore rejects
            // every Insert, and an index equal to size is rejected, so Add is the only way to
            // append.
            if ((index < 0) || (index >= size))
            {
                throw new ArgumentOutOfRangeException();
            }
            // Uses the same growth rule as Add, so that the shift below always has one free slot
            // at position size.
            if ((size % capacity) == 0)
            {
                SmtpServer[] tempItems = new SmtpServer[items.Length + capacity];
                Array.Copy(items, 0, tempItems, 0, size);
                items = tempItems;
            }
            if (index < size)
            {
                // Moves the items from index onward one slot to the right. Array.Copy handles the
                // overlapping source and target ranges correctly.
                Array.Copy(items, index, items, index + 1, size - index);
            }
            items[index] = item;
            size++;
        }
        /// <summary>
        /// Copies the contents of another MiroRex.Mail.SmtpServerCollection at the specified index.
        /// </summary>
        /// <param name="index">The MiroRex.Mail.SmtpServerCollection index at which the contents of the collection has to be copied.</param>
        /// <param name="items">The MiroRex.Mail.SmtpServerCollection whose contents are copied to this list.</param>
        public virtual void InsertRange(int index, SmtpServer[] items)
        {
            foreach (SmtpServer item in items)
            {
                // Incrementing the index after each insert keeps the items in their original
                // order. Every insert is checked against the current size.
                Insert(index++, item);
            }
        }
        /// <summary>
        /// Determines whether an object is in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">A MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <returns>true if item is found in the MiroRex.Mail.SmtpServerCollection; otherwise, false.</returns>
        public virtual bool Contains(SmtpServer item)
        {
            // Only the slots in use are searched, as IndexOf does.
            return IndexOf(item) != -1;
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <returns>The zero-based index of item within the entire MiroRex.Mail.SmtpServerCollection if found; otherwise, -1.</returns>
        public virtual int IndexOf(SmtpServer item)
        {
            // The search covers only the slots in use, from 0 up to size.
            return IndexOf(item, 0, size);
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the collection MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <param name="startIndex">The starting MiroRex.Mail.SmtpServerCollection index for the search.</param>
        /// <returns>The zero-based index of item within the entire MiroRex.Mail.SmtpServerCollection if found; otherwise, -1.</returns>
        public virtual int IndexOf(SmtpServer item, int startIndex)
        {
            // The search runs from startIndex to the last item in use.
            return IndexOf(item, startIndex, size - startIndex);
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <param name="startIndex">The starting MiroRex.Mail.SmtpServerCollection index for the search.</param>
        /// <param name="count">The number of items to examine in the search.</param>
        /// <returns>The zero-based index of item within the MiroRex.Mail.SmtpServerCollection if found; otherwise, -1.</returns>
        public virtual int IndexOf(SmtpServer item, int startIndex, int count)
        {
            // Array.IndexOf compares items with Equals and finds nulls as well. The range is
            // checked against the array length, not against size.
            return Array.IndexOf(items, item, startIndex, count);
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index of the last occurrence in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <returns>The zero-based index of the last occurrence of item within the entire MiroRex.Mail.SmtpServerCollection, if found.</returns>
        public virtual int LastIndexOf(SmtpServer item)
        {
            // An empty collection returns -1 directly, because calling the search with start -1
            // and count 0 would not match the array bounds.
            if (size == 0)
            {
                return -1;
            }
            // The search starts at the last item in use and runs backwards through all size items.
            return LastIndexOf(item, size - 1, size);
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index of the last occurrence in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <param name="startIndex">The starting MiroRex.Mail.SmtpServerCollection index for the search.</param>
        /// <returns>The zero-based index of the last occurrence of item within the entire MiroRex.Mail.SmtpServerCollection, if found.</returns>
        public virtual int LastIndexOf(SmtpServer item, int startIndex)
        {
            // A count of startIndex + 1 makes the search run backwards from startIndex down to
            // index 0.
            return LastIndexOf(item, startIndex, startIndex + 1);
        }
        /// <summary>
        /// Searches for the specified MiroRex.Mail.SmtpServer object and returns its zero-based index of the last occurrence in the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="item">The MiroRex.Mail.SmtpServer to locate in the MiroRex.Mail.SmtpServerCollection. The value can be null.</param>
        /// <param name="startIndex">The starting MiroRex.Mail.SmtpServerCollection index for the search.</param>
        /// <param name="count">The number of items to examine in the search.</param>
        /// <returns>The zero-based index of the last occurrence of item within the entire MiroRex.Mail.SmtpServerCollection, if found.</returns>
        public virtual int LastIndexOf(SmtpServer item, int startIndex, int count)
        {
            // Array.LastIndexOf searches backwards, covering count slots that end at startIndex.
            return Array.LastIndexOf(items, item, startIndex, count);
        }
        /// <summary>
        /// Reverses the MiroRex.Mail.SmtpServerCollection index of the array
        /// </summary>
        public virtual void Reverse()
        {
            // Only the items in use are reversed. The spare slots stay at the end.
            Reverse(0, size);
        }
        /// <summary>
        /// Reverses the MiroRex.Mail.SmtpServerCollection index of the array for the specified range.
        /// </summary>
        /// <param name="index">The beginning MiroRex.Mail.SmtpServerCollection index to reverse.</param>
        /// <param name="count">The MiroRex.Mail.SmtpServerCollection index range to reverse for count number of items.</param>
        public virtual void Reverse(int index, int count)
        {
            // The range is checked only against the array length, so a range can reach into the
            // spare slots.
            Array.Reverse(items, index, count);
        }
        /// <summary>
        /// Sorts the MiroRex.Mail.SmtpServerCollection
        /// </summary>
        public virtual void Sort()
        {
            // Comparer.Default relies on the items implementing IComparable. The sort throws if
            // they cannot be compared.
            Sort(Comparer.Default, 0, size);
        }
        /// <summary>
        /// Sorts the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="comparer">The IComparer implementation to use when comparing MiroRex.Mail.SmtpServerCollection items.</param>
        public virtual void Sort(IComparer comparer)
        {
            Sort(comparer, 0, size);
        }
        /// <summary>
        /// Sorts the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="comparer">The IComparer implementation to use when comparing MiroRex.Mail.SmtpServerCollection items.</param>
        /// <param name="index">The beginning MiroRex.Mail.SmtpServerCollection index for sorting.</param>
        /// <param name="count">Number of MiroRex.Mail.SmtpServerCollection items counted to sort.</param>
        public virtual void Sort(IComparer comparer, int index, int count)
        {
            // The start index must lie inside the items in use, or at size for an empty range, so
            // sorting an empty collection sorts nothing.
            if ((index < 0) || (index > size) || (count < 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            // The range is not allowed to run past size. With size 5 and index 3, the largest
            // count allowed is 2.
            if ((size - index) < count)
            {
                throw new ArgumentException();
            }
            // Array.Sort does not keep the original order of items that compare as equal.
            Array.Sort(items, index, count, comparer);
        }
        /// <summary>
        /// Removes all MiroRex.Mail.SmtpServer items from the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        public virtual void Clear()
        {
            // Clears the references so they can be released. The array keeps its current length
            // and never shrinks.
            Array.Clear(items, 0, size);
            size = 0;
        }
        /// <summary>
        /// Copies the entire MiroRex.Mail.SmtpServerCollection to a compatible one-dimensional System.Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the MiroRex.Mail.SmtpServer items copied from SmtpServerCollection. The System.Array must have zero-based indexing.</param>
        public virtual void CopyTo(Array array)
        {
            CopyTo(array, 0, 0, size);
        }
        /// <summary>
        /// Copies the entire MiroRex.Mail.SmtpServerCollection to a compatible one-dimensional System.Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the MiroRex.Mail.SmtpServer items copied from SmtpServerCollection. The System.Array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based MiroRex.Mail.SmtpServerCollection index in array at which copying begins.</param>
        public virtual void CopyTo(Array array, int arrayIndex)
        {
            CopyTo(array, arrayIndex, 0, size);
        }
        /// <summary>
        /// Copies a range of MiroRex.Mail.SmtpServerCollection items to a compatible one-dimensional System.Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the MiroRex.Mail.SmtpServerCollection items copied from SmtpServerCollection. The System.Array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <param name="index">The zero-based index in the collection array at which copying begins.</param>
        /// <param name="count">The number of items to copy.</param>
        public virtual void CopyTo(Array array, int arrayIndex, int index, int count)
        {
            // The range is checked against size. The destination's own length and type are checked
            // by Array.Copy.
            if ((size - index) < count)
            {
                throw new ArgumentException();
            }
            Array.Copy(items, index, array, arrayIndex, count);
        }
        /// <summary>
        /// Creates a shallow copy of the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <returns>A shallow copy of the MiroRex.Mail.SmtpServerCollection.</returns>
        public virtual object Clone()
        {
            // Starts from a default instance and then overwrites its size, capacity and array, so
            // the clone gets the source's growth step and array length.
            SmtpServerCollection smtpServers = new();
            smtpServers.size = size;
            smtpServers.capacity = capacity;
            smtpServers.items = new SmtpServer[items.Length];
            // The copy is shallow: both collections hold the same SmtpServer objects. The clone is
            // a plain SmtpServerCollection even when it is cloned from a subclass.
            Array.Copy(items, 0, smtpServers.items, 0, size);
            return smtpServers;
        }
        /// <summary>
        /// Copies the elements of the MiroRex.Mail.SmtpServerCollection to a new System.Object array.
        /// </summary>
        /// <returns>An array of MiroRex.Mail.SmtpServers containing copies of the elements of the MiroRex.Mail.SmtpServerCollection.</returns>
        public virtual object[] ToArray()
        {
            // The new array is exactly size long and holds no spare slots.
            object[] tempItems = new object[size];
            Array.Copy(items, 0, tempItems, 0, size);
            return tempItems;
        }
        /// <summary>
        /// Copies the elements of the MiroRex.Mail.SmtpServerCollection to a new System.Object array.
        /// </summary>
        /// <param name="type">The type of array to create and copy the MiroRex.Mail.SmtpServer items to.</param>
        /// <returns>An array of type System.Object containing copies of the elements of the MiroRex.Mail.SmtpServerCollection.</returns>
        public virtual Array ToArray(Type type)
        {
            // Array.Copy rejects an element type that the SmtpServer items cannot be stored as.
            Array tempItems = Array.CreateInstance(type, size);
            Array.Copy(items, 0, tempItems, 0, size);
            return tempItems;
        }
        /// <summary>
        /// Returns an enumerator that iterates through a MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <returns>The MiroRex.Mail.SmtpServerCollection.SmtpServerCollectionEnumerator object for the entire MiroRex.Mail.SmtpServerCollection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            // The enumerator covers 0 up to size, as measured when it is created. Each item is
            // read through the indexer at the time it is requested.
            return new SmtpServerCollectionEnumerator(this);
        }
        /// <summary>
        /// Returns an enumerator that iterates through a portion of the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="index">The starting position for the enumerator in the SmtpServerCollection.</param>
        /// <param name="count">The number of indexes to enumerate.</param>
        /// <returns>The MiroRex.Mail.SmtpServerCollection.SmtpServerCollectionEnumerator object for the specified range of the MiroRex.Mail.SmtpServerCollection.</returns>
        public virtual IEnumerator GetEnumerator(int index, int count)
        {
            // The range is not checked here. A slot outside the items in use throws only when
            // Current reads it.
            return new SmtpServerCollectionEnumerator(this, index, count);
        }
        /// <summary>
        /// Returns a synchronized (thread-safe) wrapper for the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <returns>A thread safe MiroRex.Mail.SmtpServerCollection.</returns>
        public static SmtpServerCollection Synchronized()
        {
            // Wraps a new, empty collection with the default capacity. The wrapper is the only
            // reference to that collection.
            return new SyncSmtpServerCollection(new SmtpServerCollection());
        }
        /// <summary>
        /// Returns a synchronized (thread-safe) wrapper for the MiroRex.Mail.SmtpServerCollection.
        /// </summary>
        /// <param name="smtpServerCollection">The MiroRex.Mail.SmtpServerCollection to synchronize.</param>
        /// <returns>A thread safe MiroRex.Mail.SmtpServerCollection.</returns>
        public static SmtpServerCollection Synchronized(SmtpServerCollection smtpServerCollection)
        {
            // The wrapper and the collection it wraps share the same items. Code that keeps the
            // unwrapped reference can change the items without taking the lock.
            return new SyncSmtpServerCollection(smtpServerCollection);
        }
        /// <summary>
        /// Returns a read-only MiroRex.Mail.SmtpServerCollection wrapper.
        /// </summary>
        /// <param name="smtpServerCollection">The MiroRex.Mail.SmtpServerCollection to wrap.</param>
        /// <returns>A read-only version of the MiroRex.Mail.SmtpServerCollection.</returns>
        public static SmtpServerCollection ReadOnly(SmtpServerCollection smtpServerCollection)
        {
            // The wrapped collection stays writable through its own reference, and changes made
            // there show through the wrapper.
            return new ReadOnlySmtpServerCollection(smtpServerCollection);
        }
        /// <summary>
        /// Returns a fixed size MiroRex.Mail.SmtpServerCollection wrapper.
        /// </summary>
        /// <param name="smtpServerCollection">The MiroRex.Mail.SmtpServerCollection to wrap.</param>
        /// <returns>A fixed MiroRex.Mail.SmtpServerCollection object.</returns>
        public static SmtpServerCollection FixedSize(SmtpServerCollection smtpServerCollection)
        {
            // The wrapper blocks adding and removing, but replacing items through the indexer is
            // still allowed.
            return new FixedSizeSmtpServerCollection(smtpServerCollection);
        }
        /// <summary>
        /// Returns the total number of MiroRex.Mail.SmtpServers contained in the collection.
        /// </summary>
        public virtual int Count
        {
            get
            {
                return size;
            }
        }
        /// <summary>
        /// Returns the total number of MiroRex.Mail.SmtpServers the collection array can hold.
        /// </summary>
        public virtual int Capacity
        {
            get
            {
                return capacity;
            }
        }
        /// <summary>
        /// Returns a flag indicating whether the MiroRex.Mail.SmtpServerCollection is readonly or not.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns a flag indicating whether the MiroRex.Mail.SmtpServerCollection has a fixed size or not.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns a flag indicating whether or not the MiroRex.Mail.SmtpServerCollection is synchronized (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the Synchronization Root Object for this collection.
        /// </summary>
        public virtual object SyncRoot
        {
            get
            {
                // The collection itself is the lock object, which is why every wrapper locks on
                // the inner SyncRoot.
                return this;
            }
        }

 
        /// <summary>
        /// Represents a synchronized wrapper for a Mail.SmtpServerCollection.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class SyncSmtpServerCollection : SmtpServerCollection
        {
            /// <summary>
            /// The SMTP servers array collection.
            /// </summary>
            private SmtpServerCollection smtpServerCollection = null;

            ///<summary>
            /// Creates a new instance of Mail.SyncSmtpServerCollection.
            /// </summary>
            private SyncSmtpServerCollection() { }
            ///<summary>
            /// Creates a new instance of Mail.SyncSmtpServerCollection.
            /// </summary>
            internal SyncSmtpServerCollection(SmtpServerCollection smtpServerCollection) => this.smtpServerCollection = smtpServerCollection;
            /// <summary>
            /// Returns an SMTP server at the specified index.
            /// </summary>
            public override SmtpServer this[int index]
            {
                get
                {
                    SmtpServer smtpServer;
                    // Every member takes the same lock as the inner collection, so calls from
                    // different threads are serialized. A sequence of calls is not atomic unless
                    // the caller holds SyncRoot across the sequence.
                    lock (smtpServerCollection.SyncRoot)
                    {
                        smtpServer = smtpServerCollection[index];
                    }
                    return smtpServer;
                }
                set
                {
                    lock (smtpServerCollection.SyncRoot)
                    {
                        smtpServerCollection[index] = value;
                    }
                }
            }
            public override int Add(SmtpServer item)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.Add(item);
                }
                return index;
            }
            public override int Add(string hostName)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.Add(hostName);
                }
                return index;
            }
            public override int Add(int port)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.Add(port);
                }
                return index;
            }
            public override int Add(string hostName, int port)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.Add(hostName, port);
                }
                return index;
            }
            public override void AddRange(SmtpServer[] items)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.AddRange(items);
                }
            }
            public override int Remove(SmtpServer item)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.Remove(item);
                }
                return index;
            }
            public override void RemoveAt(int index)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.RemoveAt(index);
                }
            }
            public override void Insert(int index, SmtpServer item)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Insert(index, item);
                }
            }
            public override void InsertRange(int index, SmtpServer[] items)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.InsertRange(index, items);
                }
            }
            public override bool Contains(SmtpServer item)
            {
                bool found;
                lock (smtpServerCollection.SyncRoot)
                {
                    found = smtpServerCollection.Contains(item);
                }
                return found;
            }
            public override int IndexOf(SmtpServer item)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.IndexOf(item);
                }
                return index;
            }
            public override int IndexOf(SmtpServer item, int startIndex)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.IndexOf(item, startIndex);
                }
                return index;
            }
            public override int IndexOf(SmtpServer item, int startIndex, int count)
            {
                int index;
                lock (smtpServerCollection.SyncRoot)
                {
                    index = smtpServerCollection.IndexOf(item, startIndex, count);
                }
                return index;
            }
            public override int LastIndexOf(SmtpServer item)
            {
                int lastIndex;
                lock (smtpServerCollection.SyncRoot)
                {
                    lastIndex = smtpServerCollection.LastIndexOf(item);
                }
                return lastIndex;
            }
            public override int LastIndexOf(SmtpServer item, int startIndex)
            {
                int lastIndex;
                lock (smtpServerCollection.SyncRoot)
                {
                    lastIndex = smtpServerCollection.LastIndexOf(item, startIndex);
                }
                return lastIndex;
            }
            public override int LastIndexOf(SmtpServer item, int startIndex, int count)
            {
                int lastIndex;
                lock (smtpServerCollection.SyncRoot)
                {
                    lastIndex = smtpServerCollection.LastIndexOf(item, startIndex, count);
                }
                return lastIndex;
            }
            public override void Reverse()
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Reverse();
                }
            }
            public override void Reverse(int index, int count)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Reverse(index, count);
                }
            }
            public override void Sort()
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Sort();
                }
            }
            public override void Sort(IComparer comparer)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Sort(comparer);
                }
            }
            public override void Sort(IComparer comparer, int index, int count)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Sort(comparer, index, count);
                }
            }
            public override void Clear()
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.Clear();
                }
            }
            public override void CopyTo(Array array)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.CopyTo(array);
                }
            }
            public override void CopyTo(Array array, int arrayIndex)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.CopyTo(array, arrayIndex);
                }
            }
            public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
                lock (smtpServerCollection.SyncRoot)
                {
                    smtpServerCollection.CopyTo(array, arrayIndex, index, count);
                }
            }
            public override object Clone()
            {
                object clone;
                lock (smtpServerCollection.SyncRoot)
                {
                    clone = smtpServerCollection.Clone();
                }
                return clone;
            }
            public override object[] ToArray()
            {
                object[] tempItems;
                lock (smtpServerCollection.SyncRoot)
                {
                    tempItems = smtpServerCollection.ToArray();
                }
                return tempItems;
            }
            public override Array ToArray(Type type)
            {
                Array tempItems;
                lock (smtpServerCollection.SyncRoot)
                {
                    tempItems = smtpServerCollection.ToArray(type);
                }
                return tempItems;
            }
            public override IEnumerator GetEnumerator()
            {
                IEnumerator enumerator;
                // The lock is held only while the enumerator is created. Moving through the items
                // later happens without the lock, so callers must lock SyncRoot for the whole
                // loop.
                lock (smtpServerCollection.SyncRoot)
                {
                    enumerator = smtpServerCollection.GetEnumerator();
                }
                return enumerator;
            }
            public override IEnumerator GetEnumerator(int index, int count)
            {
                IEnumerator enumerator;
                lock (smtpServerCollection.SyncRoot)
                {
                    enumerator = smtpServerCollection.GetEnumerator(index, count);
                }
                return enumerator;
            }
            public override int Count
            {
                get
                {
                    int count;
                    lock (smtpServerCollection.SyncRoot)
                    {
                        // Reads the inner collection's Count, not the wrapper's own fields. The
                        // wrapper's inherited array and size are never used.
                        count = smtpServerCollection.Count;
                    }
                    return count;
                }
            }
            public override int Capacity
            {
                get
                {
                    int capacity;
                    lock (smtpServerCollection.SyncRoot)
                    {
                        capacity = smtpServerCollection.Capacity;
                    }
                    return capacity;
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return smtpServerCollection.IsReadOnly;
                }
            }
            public override bool IsFixedSize
            {
                get
                {
                    return smtpServerCollection.IsFixedSize;
                }
            }
            public override bool IsSynchronized
            {
                get
                {
                    // Always reports true, whatever the inner collection reports.
                    return true;
                }
            }
            public override object SyncRoot
            {
                get
                {
                    // Returns the inner collection's root, so wrappers nested on the same
                    // collection all share one lock.
                    return smtpServerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Represents a read-only wrapper for a Mail.SmtpServerCollection.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class ReadOnlySmtpServerCollection : SmtpServerCollection
        {
            /// <summary>
            /// The SMTP servers array collection.
            /// </summary>
            SmtpServerCollection smtpServerCollection = null;

            ///<summary>
            /// Creates a new instance of Mail.ReadOnlySmtpServerCollection.
            /// </summary>
            private ReadOnlySmtpServerCollection() { }
            ///<summary>
            /// Creates a new instance of Mail.ReadOnlySmtpServerCollection.
            /// </summary>
            internal ReadOnlySmtpServerCollection(SmtpServerCollection smtpServerCollection) => this.smtpServerCollection = smtpServerCollection;
            /// <summary>
            /// Returns an SMTP server at the specified index.
            /// </summary>
            public override SmtpServer this[int index]
            {
                get
                {
                    // Reads pass through to the wrapped collection and follow its range checks.
                    return smtpServerCollection[index];
                }
                set
                {
                    // Any member that could add, remove or replace an item throws
                    // NotSupportedException.
                    throw new NotSupportedException();
                }
            }
            public override int Add(SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override int Add(string hostName)
            {
                throw new NotSupportedException();
            }
            public override int Add(int port)
            {
                throw new NotSupportedException();
            }
            public override int Add(string hostName, int port)
            {
                throw new NotSupportedException();
            }
            public override void AddRange(SmtpServer[] items)
            {
                throw new NotSupportedException();
            }
            public override int Remove(SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override void RemoveAt(int index)
            {
                throw new NotSupportedException();
            }
            public override void Insert(int index, SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override void InsertRange(int index, SmtpServer[] items)
            {
                throw new NotSupportedException();
            }
            public override bool Contains(SmtpServer item)
            {
                return smtpServerCollection.Contains(item);
            }
            public override int IndexOf(SmtpServer item)
            {
                return smtpServerCollection.IndexOf(item);
            }
            public override int IndexOf(SmtpServer item, int startIndex)
            {
                return smtpServerCollection.IndexOf(item, startIndex);
            }
            public override int IndexOf(SmtpServer item, int startIndex, int count)
            {
                return smtpServerCollection.IndexOf(item, startIndex, count);
            }
            public override int LastIndexOf(SmtpServer item)
            {
                return smtpServerCollection.LastIndexOf(item);
            }
            public override int LastIndexOf(SmtpServer item, int startIndex)
            {
                return smtpServerCollection.LastIndexOf(item, startIndex);
            }
            public override int LastIndexOf(SmtpServer item, int startIndex, int count)
            {
                return smtpServerCollection.LastIndexOf(item, startIndex, count);
            }
            public override void Reverse()
            {
                // Changes to the order are refused, as the other changes are.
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
                smtpServerCollection.CopyTo(array);
            }
            public override void CopyTo(Array array, int arrayIndex)
            {
                smtpServerCollection.CopyTo(array, arrayIndex);
            }
            public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
                smtpServerCollection.CopyTo(array, arrayIndex, index, count);
            }
            public override object Clone()
            {
                // The clone is another read-only view of the same wrapped collection, not an
                // independent copy.
                return new ReadOnlySmtpServerCollection(smtpServerCollection);
            }
            public override object[] ToArray()
            {
                return smtpServerCollection.ToArray();
            }
            public override Array ToArray(Type type)
            {
                return smtpServerCollection.ToArray(type);
            }
            public override IEnumerator GetEnumerator()
            {
                return smtpServerCollection.GetEnumerator();
            }
            public override IEnumerator GetEnumerator(int index, int count)
            {
                return smtpServerCollection.GetEnumerator(index, count);
            }
            public override int Count
            {
                get
                {
                    return smtpServerCollection.Count;
                }
            }
            public override int Capacity
            {
                get
                {
                    return smtpServerCollection.Capacity;
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    // Always reports true, whatever the wrapped collection reports.
                    return true;
                }
            }
            public override bool IsFixedSize
            {
                get
                {
                    return smtpServerCollection.IsFixedSize;
                }
            }
            public override bool IsSynchronized
            {
                get
                {
                    return smtpServerCollection.IsSynchronized;
                }
            }
            public override object SyncRoot
            {
                get
                {
                    return smtpServerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Represents a fixed SMTP server array wrapper.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class FixedSizeSmtpServerCollection : SmtpServerCollection
        {
            /// <summary>
            /// The SMTP servers array collection.
            /// </summary>
            SmtpServerCollection smtpServerCollection = null;

            ///<summary>
            /// Creates a new instance of Mail.FixedSizeSmtpServerCollection.
            /// </summary>
            private FixedSizeSmtpServerCollection() { }
            ///<summary>
            /// Creates a new instance of Mail.FixedSizeSmtpServerCollection.
            /// </summary>
            internal FixedSizeSmtpServerCollection(SmtpServerCollection smtpServerCollection) => this.smtpServerCollection = smtpServerCollection;
            /// <summary>
            /// Returns an SMTP server at the specified index.
            /// </summary>
            public override SmtpServer this[int index]
            {
                get
                {
                    return smtpServerCollection[index];
                }
                set
                {
                    // Replacing an item keeps the count the same, so the fixed-size view allows
                    // it.
                    smtpServerCollection[index] = value;
                }
            }
            public override int Add(SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override int Add(string hostName)
            {
                throw new NotSupportedException();
            }
            public override int Add(int port)
            {
                throw new NotSupportedException();
            }
            public override int Add(string hostName, int port)
            {
                throw new NotSupportedException();
            }
            public override void AddRange(SmtpServer[] items)
            {
                throw new NotSupportedException();
            }
            public override int Remove(SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override void RemoveAt(int index)
            {
                throw new NotSupportedException();
            }
            public override void Insert(int index, SmtpServer item)
            {
                throw new NotSupportedException();
            }
            public override void InsertRange(int index, SmtpServer[] items)
            {
                throw new NotSupportedException();
            }
            public override bool Contains(SmtpServer item)
            {
                return smtpServerCollection.Contains(item);
            }
            public override int IndexOf(SmtpServer item)
            {
                return smtpServerCollection.IndexOf(item);
            }
            public override int IndexOf(SmtpServer item, int startIndex)
            {
                return smtpServerCollection.IndexOf(item, startIndex);
            }
            public override int IndexOf(SmtpServer item, int startIndex, int count)
            {
                return smtpServerCollection.IndexOf(item, startIndex, count);
            }
            public override int LastIndexOf(SmtpServer item)
            {
                return smtpServerCollection.LastIndexOf(item);
            }
            public override int LastIndexOf(SmtpServer item, int startIndex)
            {
                return smtpServerCollection.LastIndexOf(item, startIndex);
            }
            public override int LastIndexOf(SmtpServer item, int startIndex, int count)
            {
                return smtpServerCollection.LastIndexOf(item, startIndex, count);
            }
            public override void Reverse()
            {
                smtpServerCollection.Reverse();
            }
            public override void Reverse(int index, int count)
            {
                smtpServerCollection.Reverse(index, count);
            }
            public override void Sort()
            {
                smtpServerCollection.Sort();
            }
            public override void Sort(IComparer comparer)
            {
                smtpServerCollection.Sort(comparer);
            }
            public override void Sort(IComparer comparer, int index, int count)
            {
                smtpServerCollection.Sort(comparer, index, count);
            }
            public override void Clear()
            {
                throw new NotSupportedException();
            }
            public override void CopyTo(Array array)
            {
                smtpServerCollection.CopyTo(array);
            }
            public override void CopyTo(Array array, int arrayIndex)
            {
                smtpServerCollection.CopyTo(array, arrayIndex);
            }
            public override void CopyTo(Array array, int arrayIndex, int index, int count)
            {
                smtpServerCollection.CopyTo(array, arrayIndex, index, count);
            }
            public override object Clone()
            {
                // The clone is another fixed-size view of the same wrapped collection.
                return new FixedSizeSmtpServerCollection(smtpServerCollection);
            }
            public override object[] ToArray()
            {
                return smtpServerCollection.ToArray();
            }
            public override Array ToArray(Type type)
            {
                return smtpServerCollection.ToArray(type);
            }
            public override IEnumerator GetEnumerator()
            {
                return smtpServerCollection.GetEnumerator();
            }
            public override IEnumerator GetEnumerator(int index, int count)
            {
                return smtpServerCollection.GetEnumerator(index, count);
            }
            public override int Count
            {
                get
                {
                    return smtpServerCollection.Count;
                }
            }
            public override int Capacity
            {
                get
                {
                    return smtpServerCollection.Capacity;
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return smtpServerCollection.IsReadOnly;
                }
            }
            public override bool IsFixedSize
            {
                get
                {
                    // Always reports true, whatever the wrapped collection reports.
                    return true;
                }
            }
            public override bool IsSynchronized
            {
                get
                {
                    return smtpServerCollection.IsSynchronized;
                }
            }
            public override object SyncRoot
            {
                get
                {
                    return smtpServerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Represents the enumerator wrapper for the SmtpServerCollection.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class SmtpServerCollectionEnumerator : IEnumerator
        {
            /// <summary>
            /// Current enumerator index
            /// </summary>
            private int index;
            /// <summary>
            /// Current enumerator count.
            /// </summary>
            private int count;
            /// <summary>
            /// Current enumerator start index.
            /// </summary>
            private int startIndex;
            /// <summary>
            /// Current enumerator end index.
            /// </summary>
            private int endIndex;
            /// <summary>
            /// The SMTP servers array collection.
            /// </summary>
            private SmtpServerCollection smtpServerCollection = null;

            ///<summary>
            /// Creates a new instance of Mail.SmtpServerCollectionEnumerator.
            /// </summary>
            private SmtpServerCollectionEnumerator() { }
            ///<summary>
            /// Creates a new instance of Mail.SmtpServerCollectionEnumerator.
            /// </summary>
            internal SmtpServerCollectionEnumerator(SmtpServerCollection smtpServerCollection) : this(smtpServerCollection, 0, smtpServerCollection.size) { }
            ///<summary>
            /// Creates a new instance of Mail.SmtpServerCollectionEnumerator.
            /// </summary>
            internal SmtpServerCollectionEnumerator(SmtpServerCollection smtpServerCollection, int index, int count)
            {
                // The enumerator holds a reference to the collection, not a snapshot, so changes
                // made during enumeration show up in the values it returns.
                this.smtpServerCollection = smtpServerCollection;
                this.index = index;
                this.count = count;
                startIndex = this.index;
                // endIndex is exclusive. Starting at 2 with a count of 3 gives 5, which covers
                // indexes 2, 3 and 4.
                endIndex = this.index + this.count;
            }
            void IEnumerator.Reset()
            {
                // Goes back to the starting index given to the constructor, not to 0.
                index = startIndex;
            }
            bool IEnumerator.MoveNext()
            {
                // The index is advanced on every call, so Current reads one slot behind it.
                // Starting at 0 with a count of 3, the first three calls return true with Current
                // at 0, 1 and 2, and the fourth call returns false.
                if (index++ >= endIndex)
                {
                    return false;
                }
                return true;
            }
            object IEnumerator.Current
            {
                get
                {
                    // Going through the indexer means that a slot at or past the current size
                    // throws ArgumentOutOfRangeException. This also happens if Current is read
                    // before the first MoveNext, because index - 1 would be below the start.
                    return smtpServerCollection[index - 1];
                }
            }
        }
    }
}
