using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Test.MaDLybZ;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Defines ExpandedValue's.
    /// </summary>
    public class ExpandedValueCollection : IList<ExpandedValue>
    {
        /// <summary>
        /// The internal list of ExpandedValue instances.
        /// </summary>
        private List<ExpandedValue> expandedValues;

        /// <summary>
        /// Instantiates a new instance of ExpandedValueCollection.
        /// </summary>
        public ExpandedValueCollection() : base()
        {
            this.expandedValues = new List<ExpandedValue>();   
        }

        /// <summary>
        /// Instantiates a new instance of ExpandedValueCollection.
        /// </summary>
        /// <param name="capacity">
        /// The initial capacity of the expanded collection.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// capacity is less than 0.
        /// </exception>
        public ExpandedValueCollection(int capacity) : base()
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }

            this.expandedValues = new List<ExpandedValue>(capacity);
        }

        /// <summary>
        /// Instantiates a new instance of ExpandedValueCollection.
        /// </summary>
        /// <param name="data">
        /// The data to initialize this collection with.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// data is null.
        /// </exception>
        public ExpandedValueCollection(IEnumerable<ExpandedValue> data) : base()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Copies the items into a new list, so later changes to the source enumerable are not
            // seen here; the ExpandedValue objects themselves are shared.
            this.expandedValues = new List<ExpandedValue>(data);
        }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        public int Count
        {
            get
            {
                return this.expandedValues.Count;
            }
        }

        /// <summary>
        /// Gets the current object based on the CurrentIndex.
        /// </summary>
        public ExpandedValue Current
        {
            get
            {
                // Throws ArgumentOutOfRangeException on an empty collection, or when CurrentIndex
                // was set outside 0 to Count - 1.
                return this[CurrentIndex];
            }
        }

        /// <summary>
        /// Gets or sets the current index.
        /// </summary>
        public int CurrentIndex
        {
            get;
            // The setter does not check bounds; a bad index shows up on the next read of Current.
            set;
        }

        /// <summary>
        /// Gets whether this is a read-only collection.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return ((ICollection<ExpandedValue>)this.expandedValues).IsReadOnly;
            }
        }

        /// <summary>
        /// Provides indexer data access to the collection.
        /// </summary>
        /// <value>
        /// The <see cref="Microsoft.Test.DataDriven.ExpandedValue"/> at
        /// the given index.
        /// </value>
        /// <param name="index">
        /// An 32-bit <see cref="int"/> representing the index in the
        /// collection to set and return.
        /// </param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="index" /> is less than zero.
        /// -or-
        /// <paramref name="index" /> is greater
        /// than <b>Count</b>.
        /// </exception>
        public ExpandedValue this[int index]
        {
            get
            {
                // index equal to Count is rejected, although the exception documentation above
                // mentions only greater than Count.
                if (index < 0 || index >= this.expandedValues.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                return this.expandedValues[index];
            }

            set
            {
                if (index < 0 || index >= this.expandedValues.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                this.expandedValues[index] = value;
            }
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">
        /// The <see cref="Microsoft.Test.DataDriven.ExpandedValue"/>
        /// to add.
        /// </param>
        public void Add(ExpandedValue item)
        {
            this.expandedValues.Add(item);
        }

        /// <summary>
        /// Clears the collection of any items.
        /// </summary>
        public void Clear()
        {
            this.expandedValues.Clear();
        }

        /// <summary>
        /// Determines whether the collection holds the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to determin resides in the collection.
        /// </param>
        /// <returns>
        /// <b>true</b> if the collection contains the specified item,
        /// <b>false</b> if it does not.
        /// </returns>
        public bool Contains(ExpandedValue item)
        {
            return this.expandedValues.Contains(item);
        }

        /// <summary>
        /// Copies the collection to the given array.
        /// </summary>
        /// <param name="array">
        /// The array to receive the collections contents.
        /// </param>
        /// <param name="arrayIndex">
        /// The array index to begin copying at, in the receiving array.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// arrayIndex is less than zero or greater than or equal to the
        /// length of array.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The actual number of elements to copy is greater than the length
        /// of array starting at arrayIndex.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// array is null.
        /// </exception>
        public void CopyTo(ExpandedValue[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (arrayIndex >= array.Length || arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            if ((array.Length - arrayIndex) < this.expandedValues.Count)
            {
                throw new ArgumentException(
                    ErrorMessages.DestinationArrayIsNotLargeEnough,
                    "array");
            }

            this.expandedValues.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets an enumerator over the collection.
        /// </summary>
        /// <returns>
        /// An object of type <see cref="System.Collections.IEnumerator"/> that
        /// specifes the enumaration pattern.
        /// </returns>
        public IEnumerator<ExpandedValue> GetEnumerator()
        {
            return this.expandedValues.GetEnumerator();
        }

        /// <summary>
        /// Retrieves the index of the given item, if it resides in the
        /// collection.
        /// </summary>
        /// <param name="item">
        /// The item to retrieve the index of.
        /// </param>
        /// <returns>
        /// A 32-bit <see cref="int"/> representing the
        /// zero-based index of item if it belongs to the collection;
        /// otherwise, a negative number.
        /// </returns>
        public int IndexOf(ExpandedValue item)
        {
            return this.expandedValues.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item at the given index.
        /// </summary>
        /// <param name="index">
        /// A nonnegative <see cref="int"/> representing the zero-based index
        /// of where to insert item.
        /// </param>
        /// <param name="item">
        /// The ExpandedValue to insert into the collection.
        /// </param>
        public void Insert(int index, ExpandedValue item)
        {
            // Unlike the indexer, Insert and RemoveAt leave bounds checks to List, and they do not
            // adjust CurrentIndex when items move.
            this.expandedValues.Insert(index, item);
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="item">
        /// The item to remove.
        /// </param>
        /// <returns>
        /// <b>true</b> if the item is successfully removed;
        /// <b>false</b> if it does not exist in the collection.
        /// </returns>
        public bool Remove(ExpandedValue item)
        {
            return this.expandedValues.Remove(item);
        }

        /// <summary>
        /// Removes the item at the given index.
        /// </summary>
        /// <param name="index">
        /// The index to remove the item at.
        /// </param>
        public void RemoveAt(int index)
        {
            this.expandedValues.RemoveAt(index);
        }

        /// <summary>
        /// Reseeds the expanded value collection.
        /// </summary>
        /// <param name="seed">
        /// The seed to use.
        /// </param>
        public void Reseed(Seed seed)
        {
            // ForEach runs over the internal list and calls ReseedSelector on every element, so a
            // null seed throws ArgumentNullException before any selector changes only if the list
            // is non-empty; an empty list accepts null.
            this.expandedValues.ForEach(delegate(ExpandedValue expandedValue)
            {
                expandedValue.ReseedSelector(seed);
            });
        }

        /// <summary>
        /// Resets the collection to the first valid setting.
        /// </summary>
        public void Reset()
        {
            // Also used as the wrap point: SetNext returns to 0 on its own once the end is
            // reached.
            this.CurrentIndex = 0;
        }

        /// <summary>
        /// Sets the next element in the collection.
        /// </summary>
        /// <remarks>
        /// If the end of the collection is reached, this method resets
        /// the CurrentIndex to 0 and returns <b>false</b>, signaling
        /// to the client code that it has finished.  This the value 
        /// returned from this method can be used as a predicate in a 
        /// do-while loop.
        /// </remarks>
        /// <returns>
        /// <b>true</b> if the next element was set successfully;
        /// <b>false</b> if the end of the collection was reached.
        /// </returns>
        public bool SetNext()
        {
            // Increments before comparing, so index 0 is never reached by SetNext. A caller should
            // read Current and then loop do { } while (SetNext()). With Count 3, the indexes seen
            // are 0, 1 and 2, then SetNext returns false and leaves 0. On an empty list it returns
            // false at once.
            if (++CurrentIndex >= this.expandedValues.Count)
            {
                this.CurrentIndex = 0;
                return false;
            }
            else
            {
                return true;
            }
        }

        #region Algorithmic Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return expandedValues.GetEnumerator();
        }

        #endregion
    }
}
