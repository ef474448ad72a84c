/*
 * Keeps an ordered list of Header references in a growable array, with list-style add, insert,
 * remove, search, sort, reverse, copy and clone operations. The size field counts the live items
 * at the front of the array, and the slots past it are unused. The static Synchronized, ReadOnly
 * and FixedSize methods return private subclasses that hold another collection and forward to it.
 * The synchronized one brackets each item operation with Monitor on the wrapped SyncRoot, and the
 * other two throw NotSupportedException for the operations they disallow. Enumeration goes through
 * a private enumerator that walks a fixed index range and reads each item through the indexer.
 */
namespace MiroRex.Mail {
    using System;
    using System.Collections;
    using System.Threading;

    [Serializable]
    [CLSCompliant(true)]
    public class HeaderCollection : ICollection, ICloneable {
        /// <summary>
        /// Number of live items, stored at items[0] through items[size - 1].
        /// </summary>
        private int size;
        /// <summary>
        /// Growth step fixed at construction. The array grows by this many slots at a time, and the
        /// Capacity property reports this value rather than the array length.
        /// </summary>
        private int capacity;
        /// <summary>
        /// Backing array. Its length can exceed size and grows in multiples of capacity.
        /// </summary>
        private Header[] items = null;

        /// <summary>
        /// Delegates with a growth step of 10 slots.
        /// </summary>
        public HeaderCollection() : this(10) {
        }

        /// <summary>
        /// A step of zero or less is refused: growth adds capacity slots, and Add and Insert take
        /// size modulo capacity, which would divide by zero.
        /// </summary>
        public HeaderCollection(int capacity) {
            // Sanity check
            if (capacity <= 0) {
                throw new ArgumentOutOfRangeException();
            }
            // Create initial store
            this.capacity = capacity;
            this.items = new Header[this.capacity];
            this.size = 0;
        }

        /// <summary>
        /// Starts with the source's growth step and re-adds each item through the enumerator. The
        /// new collection holds the same Header references in the same order, but in its own array.
        /// A null source throws NullReferenceException when its capacity field is read.
        /// </summary>
        public HeaderCollection(HeaderCollection items) : this(items.capacity) {
            foreach (Header item in items) {
                this.Add(item);
            }
        }

        /// <summary>
        /// Only live positions 0 to size - 1 are accepted, so a read cannot return one of the
        /// unused slots past the end.
        /// </summary>
        public virtual Header this[int index] {
            get {
                // Sanity check
                if (index < 0 || index >= this.size) {
                    throw new ArgumentOutOfRangeException();
                } else {
                    return this.items[index];
                }
            }
            set {
                // Sanity check
                if (index < 0 || index >= this.size) {
                    throw new ArgumentOutOfRangeException();
                } else {
                    // Replaces the reference in place without changing size. Null is accepted and
                    // stored.
                    this.items[index] = value;
                }
            }
        }

        public virtual int Add(Header item) {
            // Check capacity and resize if full
            if ((this.size % this.capacity) == 0) {
                // Growth happens whenever size is a multiple of capacity, which includes zero.
                // With capacity 10, the first Add enlarges the initial 10-slot array to 20, and
                // the eleventh Add, at size 10, enlarges it to 30. Only the live items are copied
                // across.
                Header[] newItems = new Header[this.items.Length + this.capacity];
                Array.Copy(this.items, 0, newItems, 0, this.size);
                this.items = newItems;
            }
            // Add item and return its index
            this.items[this.size] = item;
            // The post-increment returns the old size, which is the slot just written. In an empty
            // collection the first item gets index 0.
            return this.size++;
        }

        /// <summary>
        /// Builds a new Header from the pair, so the Header constructor's acceptance of a null name
        /// or value applies here too.
        /// </summary>
        public virtual int Add(string name, string value) {
            return this.Add(new Header(name, value));
        }

        /// <summary>
        /// Adds each element in array order through the virtual Add, so null elements are stored as
        /// they are.
        /// </summary>
        public virtual void AddRange(Header[] items) {
            foreach (Header item in items) {
                this.Add(item);
            }
        }

        /// <summary>
        /// Removes only the first match found by IndexOf. Because Header does not override Equals,
        /// the match is by reference, so a different Header with the same name and value is not
        /// found. Returns the removed position, or -1 when nothing matched.
        /// </summary>
        public virtual int Remove(Header item) {
            // Find index of item
            int index = this.IndexOf(item);
            if (index != -1) {
                // Remove item
                this.RemoveAt(index);
                return index;
            }
            return -1;
        }

        /// <summary>
        /// The pre-decrement both shrinks size and gives the last live position. With size 5 and
        /// index 1, size becomes 4, the three items at 2 to 4 move down to 1 to 3, and slot 4 is
        /// cleared so it no longer holds a reference. Removing the last item skips the copy.
        /// </summary>
        public virtual void RemoveAt(int index) {
            // Sanity check
            if (index < 0 || index >= this.size) {
                throw new ArgumentOutOfRangeException();
            }
            // Shift subsequent items, if required
            if (index < --this.size) {
                Array.Copy(this.items, index + 1, this.items, index, this.size - index);
            }
            // Clear last item
            this.items[this.size] = null;
        }

        /// <summary>
        /// Accepts only positions of existing items, so appending at the end goes through Add.
        /// </summary>
        public virtual void Insert(int index, Header item) {
            // Sanity check
            if (index < 0 || index >= this.size) {
                throw new ArgumentOutOfRangeException();
            }
            // Check capacity and resize if full
            if ((this.size % this.capacity) == 0) {
                // Same growth rule as Add, run before the shift so the array has room for one more
                // item.
                Header[] newItems = new Header[this.items.Length + this.capacity];
                Array.Copy(this.items, 0, newItems, 0, this.size);
                this.items = newItems;
            }
            // Shift subsequent items, if required
            if (index < this.size) {
                // Moves items from index onward up one slot. With size 3 and index 1, items 1 and
                // 2 move to 2 and 3, the new item goes in at 1, and size becomes 4.
                Array.Copy(this.items, index, this.items, index + 1, this.size - index);
            }
            // Insert item at index
            this.items[index] = item;
            this.size++;
        }

        public virtual void InsertRange(int index, Header[] items) {
            foreach (Header item in items) {
                // The position advances after each insert, so the array's items keep their order:
                // inserting [A, B] at 2 puts A at 2 and B at 3.
                this.Insert(index++, item);
            }
        }

        /// <summary>
        /// True when IndexOf finds the same reference.
        /// </summary>
        public virtual bool Contains(Header item) {
            return this.IndexOf(item) != -1;
        }

        public virtual int IndexOf(Header item) {
            return this.IndexOf(item, 0, this.size);
        }

        /// <summary>
        /// Searches from startIndex to the end of the live items. With size 6 and startIndex 2, the
        /// window is positions 2 to 5.
        /// </summary>
        public virtual int IndexOf(Header item, int startIndex) {
            return this.IndexOf(item, startIndex, this.size - startIndex);
        }

        public virtual int IndexOf(Header item, int startIndex, int count) {
            // Returns a position in the backing array, or -1 when the window holds no matching
            // reference. Array.IndexOf itself checks the window against the array length.
            return Array.IndexOf(this.items, item, startIndex, count);
        }

        public virtual int LastIndexOf(Header item) {
            // Searches backward from the last live item over all size items. Math.Max keeps the
            // start at 0 for an empty collection, where a count of 0 makes Array.LastIndexOf
            // return -1.
            return this.LastIndexOf(item, Math.Max(this.size - 1, 0), this.size);
        }

        public virtual int LastIndexOf(Header item, int startIndex) {
            // Searches backward from startIndex down to position 0. A startIndex of 4 gives a
            // count of 5, covering positions 4 to 0.
            return this.LastIndexOf(item, startIndex, startIndex + 1);
        }

        public virtual int LastIndexOf(Header item, int startIndex, int count) {
            return Array.LastIndexOf(this.items, item, startIndex, count);
        }

        public virtual void Reverse() {
            // Reverses just the live items, leaving the unused slots at the end.
            this.Reverse(0, this.size);
        }

        public virtual void Reverse(int index, int count) {
            // The range is passed straight to Array.Reverse, which checks it against the backing
            // array's length.
            Array.Reverse(this.items, index, count);
        }

        public virtual void Sort() {
            // Sorts positions 0 to size - 1 with Comparer.Default. The overloads taking an
            // IComparer choose the ordering instead.
            this.Sort(Comparer.Default, 0, this.size);
        }

        public virtual void Sort(IComparer comparer) {
            this.Sort(comparer, 0, this.size);
        }

        /// <summary>
        /// Index must name an existing item, or Count for an empty range, and count must not be negative. The range from index
        /// plus count must also end at or before Count, so unused null slots are never sorted into
        /// the live items.
        /// </summary>
        public virtual void Sort(IComparer comparer, int index, int count) {
            // Sanity check
            if (index < 0 || index > this.size || count < 0) {
                throw new ArgumentOutOfRangeException();
            }
            if ((this.size - index) < count) {
                // Rejects a range that runs past the live items. With size 5 and index 3, a count
                // of 3 fails because only 2 items remain.
                throw new ArgumentException();
            }
            // Perform sorting
            Array.Sort(this.items, index, count, comparer);
        }

        public virtual void Clear() {
            // Nulls out the live slots so the Header objects are no longer referenced, then resets
            // size. The array keeps its current length, so clearing does not shrink it.
            Array.Clear(this.items, 0, this.size);
            this.size = 0;
        }

        public virtual void CopyTo(Array array) {
            // Copies all live items to the start of the target array.
            this.CopyTo(array, 0, 0, this.size);
        }

        public virtual void CopyTo(Array array, int arrayIndex) {
            this.CopyTo(array, arrayIndex, 0, this.size);
        }

        public virtual void CopyTo(Array array, int arrayIndex, int index, int count) {
            // Sanity check
            if ((this.size - index) < count) {
                // Only the source range is checked here. With size 4, index 1 and count 4, the
                // check fails because only 3 items follow position 1. Bounds and element type of
                // the target array are left to Array.Copy, which throws when the items do not fit
                // or cannot be stored there.
                throw new ArgumentException();
            }
            Array.Copy(this.items, index, array, arrayIndex, count);
        }

        /// <summary>
        /// Makes a shallow copy: the clone gets its own array of the same length and growth step,
        /// but the Header objects are shared. Changing a header's Name or Value through one
        /// collection shows in the other.
        /// </summary>
        public virtual object Clone() {
            // The parameterless constructor allocates a default array that is replaced just below.
            HeaderCollection clone = new HeaderCollection();
            clone.size = this.size;
            clone.capacity = this.capacity;
            clone.items = new Header[this.items.Length];
            Array.Copy(this.items, 0, clone.items, 0, this.size);
            return clone;
        }

        /// <summary>
        /// Returns a new object array holding just the live items. An empty collection yields an
        /// empty array.
        /// </summary>
        public virtual object[] ToArray() {
            object[] values = new object[this.size];
            Array.Copy(this.items, 0, values, 0, this.size);
            return values;
        }

        public virtual Array ToArray(Type type) {
            // Creates an array of the requested element type. Array.Copy fails when that type
            // cannot hold Header references, for example typeof(int).
            Array values = Array.CreateInstance(type, this.size);
            Array.Copy(this.items, 0, values, 0, this.size);
            return values;
        }

        public virtual IEnumerator GetEnumerator() {
            // Enumerates positions 0 to size - 1, using the size counted when the enumerator is
            // created.
            return new HeaderCollectionEnumerator(this);
        }

        public virtual IEnumerator GetEnumerator(int index, int count) {
            // Enumerates count items starting at index. The range is not checked here, so a range
            // outside the live items surfaces as ArgumentOutOfRangeException from Current.
            return new HeaderCollectionEnumerator(this, index, count);
        }

        public static HeaderCollection Synchronized() {
            // Wraps a new empty collection that nothing else references, so its items are reached
            // only through the wrapper.
            return new SyncHeaderCollection(new HeaderCollection());
        }

        public static HeaderCollection Synchronized(HeaderCollection headerCollection) {
            // The wrapper keeps a reference to the given collection, so code still using the
            // unwrapped collection directly does not take the lock.
            return new SyncHeaderCollection(headerCollection);
        }

        public static HeaderCollection ReadOnly(HeaderCollection headerCollection) {
            // Changes made through the original collection remain visible through the read-only
            // view, since the view keeps a reference rather than a copy.
            return new ReadOnlyHeaderCollection(headerCollection);
        }

        public static HeaderCollection FixedSize(HeaderCollection headerCollection) {
            // Allows replacing, sorting and reversing items, but not changing how many there are.
            return new FixedSizeHeaderCollection(headerCollection);
        }

        public virtual int Count {
            get {
                return this.size;
            }
        }

        /// <summary>
        /// Reports the growth step, not the backing array length. With step 10 and 11 items the
        /// array is 30 long, yet Capacity is 10.
        /// </summary>
        public virtual int Capacity {
            get {
                return this.capacity;
            }
        }

        public virtual bool IsReadOnly {
            get {
                return false;
            }
        }

        public virtual bool IsFixedSize {
            get {
                return false;
            }
        }

        public virtual bool IsSynchronized {
            get {
                return false;
            }
        }

        /// <summary>
        /// The base collection locks on itself. Wrappers return the wrapped collection's SyncRoot,
        /// so every layer locks the same object.
        /// </summary>
        public virtual object SyncRoot {
            get {
                return this;
            }
        }

        /// <summary>
        /// Runs each item operation while holding the Monitor of the wrapped collection's SyncRoot.
        /// Enter comes before the try, so the Exit in finally runs only once the lock is held, and
        /// the lock is released even when the wrapped call throws. Monitor is reentrant, so
        /// wrapping an already synchronized collection locks the same object twice without
        /// blocking.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class SyncHeaderCollection : HeaderCollection {
            private HeaderCollection headerCollection = null;

            private SyncHeaderCollection() {
            }

            /// <summary>
            /// The base parameterless constructor runs implicitly, so the wrapper allocates a
            /// 10-slot array of its own that none of its overrides touch.
            /// </summary>
            internal SyncHeaderCollection(HeaderCollection headerCollection) {
                this.headerCollection = headerCollection;
            }

            /// <summary>
            /// Each accessor holds the lock only for a single read or write. A caller doing a read
            /// followed by a dependent write needs its own lock on SyncRoot around both.
            /// </summary>
            public override Header this[int index] {
                get {
                    Header item;
                    // Synchronize on SyncRoot
                    Monitor.Enter(this.headerCollection.SyncRoot);
                    try {
                        item = this.headerCollection[index];
                    } finally {
                        // Unsynchronize from SyncRoot
                        Monitor.Exit(this.headerCollection.SyncRoot);
                    }
                    return item;
                }
                set {
                    // Synchronize on SyncRoot
                    Monitor.Enter(this.headerCollection.SyncRoot);
                    try {
                        this.headerCollection[index] = value;
                    } finally {
                        // Unsynchronize from SyncRoot
                        Monitor.Exit(this.headerCollection.SyncRoot);
                    }
                }
            }

            /// <summary>
            /// Holds the lock across the wrapped Add, including any array growth, and returns the
            /// index it produced.
            /// </summary>
            public override int Add(Header item) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.Add(item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int Add(string name, string value) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.Add(name, value);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            /// <summary>
            /// The whole range is added under one lock hold, so no other call through a wrapper on
            /// the same SyncRoot can interleave with it.
            /// </summary>
            public override void AddRange(Header[] items) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.AddRange(items);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override int Remove(Header item) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.Remove(item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override void RemoveAt(int index) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.RemoveAt(index);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Insert(int index, Header item) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Insert(index, item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            /// <summary>
            /// As with AddRange, all inserts happen under one lock hold, keeping the advancing
            /// positions consistent.
            /// </summary>
            public override void InsertRange(int index, Header[] items) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.InsertRange(index, items);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            /// <summary>
            /// Lookups take the lock too, so they do not observe a shift or resize halfway through
            /// when it is made by another call through the wrapper.
            /// </summary>
            public override bool Contains(Header item) {
                bool contains;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    contains = this.headerCollection.Contains(item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return contains;
            }

            public override int IndexOf(Header item) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.IndexOf(item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int IndexOf(Header item, int startIndex) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.IndexOf(item, startIndex);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int IndexOf(Header item, int startIndex, int count) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.IndexOf(item, startIndex, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int LastIndexOf(Header item) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.LastIndexOf(item);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int LastIndexOf(Header item, int startIndex) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.LastIndexOf(item, startIndex);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override int LastIndexOf(Header item, int startIndex, int count) {
                int index;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    index = this.headerCollection.LastIndexOf(item, startIndex, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return index;
            }

            public override void Reverse() {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Reverse();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Reverse(int index, int count) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Reverse(index, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Sort() {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Sort();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Sort(IComparer comparer) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Sort(comparer);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Sort(IComparer comparer, int index, int count) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Sort(comparer, index, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void Clear() {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.Clear();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void CopyTo(Array array) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.CopyTo(array);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void CopyTo(Array array, int arrayIndex) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.CopyTo(array, arrayIndex);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            public override void CopyTo(Array array, int arrayIndex, int index, int count) {
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    this.headerCollection.CopyTo(array, arrayIndex, index, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
            }

            /// <summary>
            /// Returns the wrapped collection's clone. For a base collection that is a plain
            /// HeaderCollection, not another synchronized wrapper.
            /// </summary>
            public override object Clone() {
                object value;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    value = this.headerCollection.Clone();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return value;
            }

            public override object[] ToArray() {
                object[] values;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    values = this.headerCollection.ToArray();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return values;
            }

            public override Array ToArray(Type type) {
                Array values;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    values = this.headerCollection.ToArray(type);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return values;
            }

            /// <summary>
            /// The lock covers only creating the enumerator. Iterating afterward reads through the
            /// wrapped indexer without locking, so a caller needing a stable walk should lock
            /// SyncRoot for the whole loop.
            /// </summary>
            public override IEnumerator GetEnumerator() {
                IEnumerator enumerator;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    enumerator = this.headerCollection.GetEnumerator();
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return enumerator;
            }

            public override IEnumerator GetEnumerator(int index, int count) {
                IEnumerator enumerator;
                // Synchronize on SyncRoot
                Monitor.Enter(this.headerCollection.SyncRoot);
                try {
                    enumerator = this.headerCollection.GetEnumerator(index, count);
                } finally {
                    // Unsynchronize from SyncRoot
                    Monitor.Exit(this.headerCollection.SyncRoot);
                }
                return enumerator;
            }

            public override int Count {
                get {
                    int count;
                    // Synchronize on SyncRoot
                    Monitor.Enter(this.headerCollection.SyncRoot);
                    try {
                        // Reads the wrapped collection's Count while the lock is held.
                        count = this.headerCollection.Count;
                    } finally {
                        // Unsynchronize from SyncRoot
                        Monitor.Exit(this.headerCollection.SyncRoot);
                    }
                    return count;
                }
            }

            public override int Capacity {
                get {
                    int capacity;
                    // Synchronize on SyncRoot
                    Monitor.Enter(this.headerCollection.SyncRoot);
                    try {
                        capacity = this.headerCollection.Capacity;
                    } finally {
                        // Unsynchronize from SyncRoot
                        Monitor.Exit(this.headerCollection.SyncRoot);
                    }
                    return capacity;
                }
            }

            /// <summary>
            /// Read without locking, passing through the wrapped collection's flag.
            /// </summary>
            public override bool IsReadOnly {
                get {
                    return this.headerCollection.IsReadOnly;
                }
            }

            public override bool IsFixedSize {
                get {
                    return this.headerCollection.IsFixedSize;
                }
            }

            /// <summary>
            /// True for this wrapper whatever the wrapped collection reports.
            /// </summary>
            public override bool IsSynchronized {
                get {
                    return true;
                }
            }

            public override object SyncRoot {
                get {
                    return this.headerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Forwards reads to the wrapped collection. Every member that would change items or their
        /// order throws NotSupportedException, including Sort, Reverse and Clear.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class ReadOnlyHeaderCollection : HeaderCollection {
            private HeaderCollection headerCollection = null;

            private ReadOnlyHeaderCollection() {
            }

            internal ReadOnlyHeaderCollection(HeaderCollection headerCollection) {
                this.headerCollection = headerCollection;
            }

            public override Header this[int index] {
                get {
                    return this.headerCollection[index];
                }
                // Replacing an item is a change, so it is refused even though the count would stay
                // the same.
                set {
                    throw new NotSupportedException();
                }
            }

            public override int Add(Header item) {
                throw new NotSupportedException();
            }

            public override int Add(string name, string value) {
                throw new NotSupportedException();
            }

            public override void AddRange(Header[] items) {
                throw new NotSupportedException();
            }

            public override int Remove(Header item) {
                throw new NotSupportedException();
            }

            public override void RemoveAt(int index) {
                throw new NotSupportedException();
            }

            public override void Insert(int index, Header item) {
                throw new NotSupportedException();
            }

            public override void InsertRange(int index, Header[] items) {
                throw new NotSupportedException();
            }

            public override bool Contains(Header item) {
                return this.headerCollection.Contains(item);
            }

            public override int IndexOf(Header item) {
                return this.headerCollection.IndexOf(item);
            }

            public override int IndexOf(Header item, int startIndex) {
                return this.headerCollection.IndexOf(item, startIndex);
            }

            public override int IndexOf(Header item, int startIndex, int count) {
                return this.headerCollection.IndexOf(item, startIndex, count);
            }

            public override int LastIndexOf(Header item) {
                return this.headerCollection.LastIndexOf(item);
            }

            public override int LastIndexOf(Header item, int startIndex) {
                return this.headerCollection.LastIndexOf(item, startIndex);
            }

            public override int LastIndexOf(Header item, int startIndex, int count) {
                return this.headerCollection.LastIndexOf(item, startIndex, count);
            }

            public override void Reverse() {
                throw new NotSupportedException();
            }

            public override void Reverse(int index, int count) {
                throw new NotSupportedException();
            }

            public override void Sort() {
                throw new NotSupportedException();
            }

            public override void Sort(IComparer comparer) {
                throw new NotSupportedException();
            }

            public override void Sort(IComparer comparer, int index, int count) {
                throw new NotSupportedException();
            }

            public override void Clear() {
                throw new NotSupportedException();
            }

            public override void CopyTo(Array array) {
                this.headerCollection.CopyTo(array);
            }

            public override void CopyTo(Array array, int arrayIndex) {
                this.headerCollection.CopyTo(array, arrayIndex);
            }

            public override void CopyTo(Array array, int arrayIndex, int index, int count) {
                this.headerCollection.CopyTo(array, arrayIndex, index, count);
            }

            /// <summary>
            /// Returns another read-only view of the same wrapped collection, not a copy of its
            /// items, so both views reflect any change made to that collection.
            /// </summary>
            public override object Clone() {
                return new ReadOnlyHeaderCollection(this.headerCollection);
            }

            public override object[] ToArray() {
                return this.headerCollection.ToArray();
            }

            public override Array ToArray(Type type) {
                return this.headerCollection.ToArray(type);
            }

            public override IEnumerator GetEnumerator() {
                return this.headerCollection.GetEnumerator();
            }

            public override IEnumerator GetEnumerator(int index, int count) {
                return this.headerCollection.GetEnumerator(index, count);
            }

            public override int Count {
                get {
                    return this.headerCollection.Count;
                }
            }

            public override int Capacity {
                get {
                    return this.headerCollection.Capacity;
                }
            }

            /// <summary>
            /// True regardless of the wrapped collection. The other flags pass through.
            /// </summary>
            public override bool IsReadOnly {
                get {
                    return true;
                }
            }

            public override bool IsFixedSize {
                get {
                    return this.headerCollection.IsFixedSize;
                }
            }

            public override bool IsSynchronized {
                get {
                    return this.headerCollection.IsSynchronized;
                }
            }

            public override object SyncRoot {
                get {
                    return this.headerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Keeps the item count fixed. Add, AddRange, Remove, RemoveAt, Insert, InsertRange and
        /// Clear throw NotSupportedException, while setting an item, Sort and Reverse pass through
        /// because they only replace or rearrange existing items.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class FixedSizeHeaderCollection : HeaderCollection {
            private HeaderCollection headerCollection = null;

            private FixedSizeHeaderCollection() {
            }

            internal FixedSizeHeaderCollection(HeaderCollection headerCollection) {
                this.headerCollection = headerCollection;
            }

            public override Header this[int index] {
                get {
                    return this.headerCollection[index];
                }
                // Forwarded subject to the wrapped collection's own rules, so a fixed-size view
                // over a read-only collection still refuses the write.
                set {
                    this.headerCollection[index] = value;
                }
            }

            public override int Add(Header item) {
                throw new NotSupportedException();
            }

            public override int Add(string name, string value) {
                throw new NotSupportedException();
            }

            public override void AddRange(Header[] items) {
                throw new NotSupportedException();
            }

            public override int Remove(Header item) {
                throw new NotSupportedException();
            }

            public override void RemoveAt(int index) {
                throw new NotSupportedException();
            }

            public override void Insert(int index, Header item) {
                throw new NotSupportedException();
            }

            public override void InsertRange(int index, Header[] items) {
                throw new NotSupportedException();
            }

            public override bool Contains(Header item) {
                return this.headerCollection.Contains(item);
            }

            public override int IndexOf(Header item) {
                return this.headerCollection.IndexOf(item);
            }

            public override int IndexOf(Header item, int startIndex) {
                return this.headerCollection.IndexOf(item, startIndex);
            }

            public override int IndexOf(Header item, int startIndex, int count) {
                return this.headerCollection.IndexOf(item, startIndex, count);
            }

            public override int LastIndexOf(Header item) {
                return this.headerCollection.LastIndexOf(item);
            }

            public override int LastIndexOf(Header item, int startIndex) {
                return this.headerCollection.LastIndexOf(item, startIndex);
            }

            public override int LastIndexOf(Header item, int startIndex, int count) {
                return this.headerCollection.LastIndexOf(item, startIndex, count);
            }

            public override void Reverse() {
                this.headerCollection.Reverse();
            }

            public override void Reverse(int index, int count) {
                this.headerCollection.Reverse(index, count);
            }

            public override void Sort() {
                this.headerCollection.Sort();
            }

            public override void Sort(IComparer comparer) {
                this.headerCollection.Sort(comparer);
            }

            public override void Sort(IComparer comparer, int index, int count) {
                this.headerCollection.Sort(comparer, index, count);
            }

            public override void Clear() {
                throw new NotSupportedException();
            }

            public override void CopyTo(Array array) {
                this.headerCollection.CopyTo(array);
            }

            public override void CopyTo(Array array, int arrayIndex) {
                this.headerCollection.CopyTo(array, arrayIndex);
            }

            public override void CopyTo(Array array, int arrayIndex, int index, int count) {
                this.headerCollection.CopyTo(array, arrayIndex, index, count);
            }

            /// <summary>
            /// Like the read-only view, a clone is a second fixed-size view over the same
            /// collection.
            /// </summary>
            public override object Clone() {
                return new FixedSizeHeaderCollection(this.headerCollection);
            }

            public override object[] ToArray() {
                return this.headerCollection.ToArray();
            }

            public override Array ToArray(Type type) {
                return this.headerCollection.ToArray(type);
            }

            public override IEnumerator GetEnumerator() {
                return this.headerCollection.GetEnumerator();
            }

            public override IEnumerator GetEnumerator(int index, int count) {
                return this.headerCollection.GetEnumerator(index, count);
            }

            public override int Count {
                get {
                    return this.headerCollection.Count;
                }
            }

            public override int Capacity {
                get {
                    return this.headerCollection.Capacity;
                }
            }

            /// <summary>
            /// Passes through, so a fixed-size view over a read-only collection also reports
            /// read-only.
            /// </summary>
            public override bool IsReadOnly {
                get {
                    return this.headerCollection.IsReadOnly;
                }
            }

            public override bool IsFixedSize {
                get {
                    return true;
                }
            }

            public override bool IsSynchronized {
                get {
                    return this.headerCollection.IsSynchronized;
                }
            }

            public override object SyncRoot {
                get {
                    return this.headerCollection.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Walks positions startIndex to endIndex - 1, fixed when it is created, and reads each
        /// through the collection's indexer. Items removed after creation make Current throw
        /// ArgumentOutOfRangeException once it reaches a position past the new size, and items
        /// added later are not visited.
        /// </summary>
        [Serializable]
        [CLSCompliant(true)]
        private sealed class HeaderCollectionEnumerator : IEnumerator {
            /// <summary>
            /// Holds the position one past the item Current returns. MoveNext advances it before
            /// Current reads it.
            /// </summary>
            private int index;
            private int count;
            private int startIndex;
            private int endIndex;
            private HeaderCollection headerCollection = null;

            private HeaderCollectionEnumerator() {
            }

            /// <summary>
            /// Reads from position 0 and takes the size field at creation as the count.
            /// </summary>
            internal HeaderCollectionEnumerator(HeaderCollection headerCollection) : this(headerCollection, 0, headerCollection.size) {
            }

            internal HeaderCollectionEnumerator(HeaderCollection headerCollection, int index, int count) {
                this.headerCollection = headerCollection;
                this.index = index;
                this.count = count;
                this.startIndex = this.index;
                // endIndex is exclusive: index 2 and count 3 give endIndex 5, covering positions
                // 2, 3 and 4.
                this.endIndex = this.index + this.count;
            }

            /// <summary>
            /// Rewinds to the starting position, so the next MoveNext lands on the first item of
            /// the range again.
            /// </summary>
            void IEnumerator.Reset() {
                index = startIndex;
            }

            bool IEnumerator.MoveNext() {
                // The post-increment tests the old position, then advances it. With index 0 and
                // endIndex 2, three calls return true, true, false, leaving Current on positions
                // 0, then 1. Further calls keep incrementing index and keep returning false.
                if (index++ >= endIndex) {
                    return false;
                }
                return true;
            }

            object IEnumerator.Current {
                get {
                    // Reads the position just passed by MoveNext. Before the first MoveNext on a
                    // range starting at 0, this asks for index -1, which the indexer refuses with
                    // ArgumentOutOfRangeException.
                    return this.headerCollection[index - 1];
                }
            }
        }
    }
}
