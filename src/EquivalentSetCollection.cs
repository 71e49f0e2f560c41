namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Representation of a collection of equivalent values that can be selected by a VariableData object.
    /// </summary>
    /// <typeparam name="T">The type of the values expanded.</typeparam>
    public class EquivalentSetCollection<T> : IList<ISelectableData<T>>
    {
        /// <summary>
        /// Holds non-null items only, because Add and Insert both reject null.
        /// </summary>
        private List<ISelectableData<T>> data;

        /// <summary>
        /// Initializes a new instance of the EquivalentSetCollection class.
        /// </summary>
        public EquivalentSetCollection()
        {
            // A List is never read-only, so the IsReadOnly checks below never throw.
            this.data = new List<ISelectableData<T>>();
        }

        /// <summary>
        /// Gets the number of items currently buffered in this container
        /// </summary>
        public int Count
        {
            // Uses the LINQ Count() extension, which returns the List's own count.
            get { return this.data.Count(); }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return ((ICollection<ISelectableData<T>>)this.data).IsReadOnly;
            }
        }

        /// <summary>
        /// Gets a list item at a particular index.
        /// </summary>
        /// <param name="index">The index of the item to get.</param>
        /// <returns>An element at a particular index.</returns>
        public ISelectableData<T> this[int index]
        {
            get
            {
                // Range-checked here so a bad index raises an exception naming "index" rather than
                // the List's own message.
                if (index < 0 || index >= this.data.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                return this.data[index];
            }

            set
            {
                // Unlike Add and Insert, the setter accepts null and does not check IsReadOnly.
                if (index < 0 || index >= this.data.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                this.data[index] = value;
            }
        }

        /// <summary>
        /// Adds data to the collection
        /// </summary>
        /// <param name="item">The value to add to the collection</param>
        public void Add(ISelectableData<T> item)
        {
            // The read-only check comes before the null check, so a read-only collection reports
            // NotSupportedException even when the item is null.
            if (this.IsReadOnly)
            {
                throw new NotSupportedException(ErrorMessages.AttemptedToAddToReadOnlyCollection);
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.data.Add(item);
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            this.data.Clear();
        }

        /// <summary>
        /// Checks to see if a specific items exists in the collection.
        /// </summary>
        /// <param name="item">The item to check for.</param>
        /// <returns>True if the item is in the collection.</returns>
        public bool Contains(ISelectableData<T> item)
        {
            return this.data.Contains(item);
        }

        /// <summary>
        /// Copies the contents of the collection to an array.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="arrayIndex">The index into the array to copy the contents to.</param>
        public void CopyTo(ISelectableData<T>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // arrayIndex may equal array.Length; the size check below then allows only an empty
            // collection.
            if (arrayIndex > array.Length || arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            // The space from arrayIndex to the end must hold every item; for example 5 slots
            // starting at 3 leave room for only 2.
            if ((array.Length - arrayIndex) < this.data.Count)
            {
                throw new ArgumentException(ErrorMessages.DestinationArrayIsNotLargeEnough, "array");
            }

            this.data.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Get the enumerator for iterating the collection.
        /// </summary>
        /// <returns>The enumerator for iterating the collection.</returns>
        public IEnumerator<ISelectableData<T>> GetEnumerator()
        {
            return this.data.GetEnumerator();
        }

        /// <summary>
        /// Gets the index for an item.
        /// </summary>
        /// <param name="item">The item to search for.</param>
        /// <returns>The index for an item</returns>
        public int IndexOf(ISelectableData<T> item)
        {
            return this.data.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item into the collection
        /// </summary>
        /// <param name="index">Index of where to place the item.</param>
        /// <param name="item">The item to insert into the collection.</param>
        public void Insert(int index, ISelectableData<T> item)
        {
            // index may equal Count, which appends at the end.
            if (index < 0 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (this.IsReadOnly)
            {
                throw new NotSupportedException(ErrorMessages.AttemptedToAddToReadOnlyCollection);
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.data.Insert(index, item);
        }

        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True is the item was successfully removed.</returns>
        public bool Remove(ISelectableData<T> item)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException(ErrorMessages.AttemtpedToModifyReadOnlyCollection);
            }

            // Returns false when the item is absent; no exception is thrown.
            return this.data.Remove(item);
        }

        /// <summary>
        /// Removes an item at a particular index in the collection.
        /// </summary>
        /// <param name="index">The index of the item to remove from the collection.</param>
        public void RemoveAt(int index)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException(ErrorMessages.AttemtpedToModifyReadOnlyCollection);
            }

            if (index < 0 || index >= this.data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            this.data.RemoveAt(index);
        }

        /// <summary>
        /// Get the enumerator for iterating the collection.
        /// </summary>
        /// <returns>The enumerator for iterating the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)this.data).GetEnumerator();
        }
    }
}
