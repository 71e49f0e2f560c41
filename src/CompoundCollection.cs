using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Represents a heterogenous data collection comprising
    /// other collections of like items in a row-like form.
    /// </summary>
    /// <typeparam name="T">
    /// The underlying type of the collection elements pertinent
    /// to the result.
    /// </typeparam>
    /// <remarks>
    /// <para>
    /// Since <b>CompoundParameterData</b> instances represent a
    /// column in a table, properly speaking it should subclass
    /// <b>System.Data.DataColumn</b>.  However, this class 
    /// implements <see cref="T:System.Collections.Generic.IList{System.Collections.Generic.IList{T}}"/>, 
    /// which collides with the return value of <b>DataTable.Columns</b>, 
    /// which is <b>System.Data.DataColumnCollection</b>.
    /// </para>
    /// </remarks>
    public class CompoundCollection<T> : IList<IList<T>>
    {
        /// <summary>
        /// Every member delegates to this list; outer entries may be null or repeated and are
        /// compared by reference through List semantics.
        /// </summary>
        private List<IList<T>> data;

        /// <summary>
        /// Creates a new, empty instance of <see cref="Microsoft.Test.DataDriven.CompoundCollection{T}">CompoundParameterData</see>.
        /// </summary>
        public CompoundCollection()
        {
            data = new List<IList<T>>();
        }

        /// <summary>
        /// Creates a new, empty instance of <see cref="Microsoft.Test.DataDriven.CompoundCollection{T}">CompoundParameterData</see>, 
        /// with the specified initial capacity.
        /// </summary>
        /// <param name="size">
        /// A <see cref="T:System.Int32"/> specifying the number of 
        /// elements this will initially contain.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="size"/> is less than zero.
        /// </exception>
        public CompoundCollection(int size)
        {
            // A negative size is rejected here rather than left to List, so the exception names
            // "size".
            if (size < 0)
            {
                throw new ArgumentOutOfRangeException("size");
            }

            data = new List<IList<T>>(size);
        }

        #region IList<IList<T>> implementation
        /// <summary>
        /// Indicates the number of inner collections in this outer collection.
        /// </summary>
        public int Count
        {
            get
            {
                return data.Count;
            }
        }

        /// <summary>
        /// Indicates whether this collection is read-only.
        /// </summary>
        /// <value>
        /// <b>true</b> if this collection is read-only; <b>false</b>, if
        /// this collection can have elements added to it.
        /// </value>
        public bool IsReadOnly
        {
            get
            {
                // Casting to ICollection gives the List's own answer, which is false for a
                // List<T>, so the read-only checks below never throw.
                return ((ICollection<IList<T>>)data).IsReadOnly;
            }
        }

        /// <summary>
        /// Provides indexer data access to the collection.
        /// </summary>
        /// <value>
        /// An <see cref="T:System.Collections.Generic.IList`1"/> instance containing
        /// the corresponding data.
        /// </value>
        /// <param name="index">
        /// A zero based <see cref="T:System.Int32"/> representing the index in the
        /// collection to set and return.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="index"/> is less than zero.
        /// </para>
        /// <para>
        /// -or-
        /// </para>
        /// <para>
        /// <paramref name="index"/> is greater than or equal to
        /// <b>Count</b>.
        /// </para>
        /// </exception>
        public IList<T> this[int index]
        {
            get
            {
                // The getter checks bounds itself; the setter leaves them to List, so both throw
                // ArgumentOutOfRangeException but with different parameter names.
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                return data[index];
            }

            set
            {
                this.data[index] = value;
            }
        }

        /// <summary>
        /// Adds an instance of <see cref="T:System.Collections.Generic.IList&lt;T&gt;"/>
        /// to the collection.
        /// </summary>
        /// <param name="item">
        /// The collection containing like data to add.
        /// </param>
        public void Add(IList<T> item)
        {
            data.Add(item);
        }

        /// <summary>
        /// Clears the current instance of any remove data collections.
        /// </summary>
        public void Clear()
        {
            data.Clear();
        }

        /// <summary>
        /// Determines if the collection contains the specified collection.
        /// </summary>
        /// <param name="item">
        /// The result to inspect the containership of.
        /// </param>
        /// <returns>
        /// True of the collection contains <paramref name="item"/> and
        /// <b>false</b> if it does not.
        /// </returns>
        public bool Contains(IList<T> item)
        {
            return data.Contains(item);
        }

        /// <summary>
        /// Copies the contents of the collection to an array of collections.
        /// </summary>
        /// <param name="array">
        /// The array to receive the copied contents.
        /// </param>
        /// <param name="arrayIndex">
        /// An integer, representing the beginning index in <paramref name="array"/>
        /// upon which to begin copying this collection.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> is less than zero or 
        /// greater than or equal to the length of <paramref name="array"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The actual number of elements to copy is greater than the length
        /// of <paramref name="array"/> starting at <paramref name="arrayIndex"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        public void CopyTo(IList<T>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // An arrayIndex equal to array.Length is rejected even when this collection is empty,
            // which is stricter than List.CopyTo.
            if (arrayIndex >= array.Length || arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            // Remaining space must hold every element. For example, a length 5 array with
            // arrayIndex 3 holds only 2 entries, so copying 3 fails.
            if ((array.Length - arrayIndex) < data.Count)
            {
                throw new ArgumentException(
                    ErrorMessages.DestinationArrayIsNotLargeEnough,
                    "array");
            }

            data.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets a <see cref="T:System.Collections.Generic.IEnumerator&lt;IList&lt;T&gt;&gt;"/>.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="T:System.Collections.Generic.IEnumerator&lt;IList&lt;T&gt;&gt;"/>.
        /// </returns>
        public IEnumerator<IList<T>> GetEnumerator()
        {
            return data.GetEnumerator();
        }

        /// <summary>
        /// Gets an <see cref="IEnumerator"/>.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="IEnumerator"/>.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return data.GetEnumerator();
        }

        /// <summary>
        /// Retrieves the index of the specified item, if it is in the
        /// collection.
        /// </summary>
        /// <param name="item">
        /// The element to find the index of.
        /// </param>
        /// <returns>
        /// A zero base <see cref="T:System.Int32"/> integer representing
        /// the index of the item.
        /// </returns>
        public int IndexOf(IList<T> item)
        {
            return data.IndexOf(item);
        }

        /// <summary>
        /// Inserts a <see cref="T:System.Collections.Generic.IList&lt;T&gt;"/> at
        /// the specified index.
        /// </summary>
        /// <param name="index">
        /// A nonnegative <see cref="T:System.Int32"/> integer representing the
        /// zero-based index to insert <paramref name="item"/> at.
        /// </param>
        /// <param name="item">
        /// The element to insert into the collection.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index"/> is less than zero or greater
        /// than <b>Count</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// The collection is read-only.
        /// </exception>
        public void Insert(int index, IList<T> item)
        {
            // index equal to Count is allowed and appends at the end.
            if (index < 0 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (IsReadOnly)
            {
                throw new NotSupportedException(ErrorMessages.AttemptedToAddToReadOnlyCollection);
            }

            data.Insert(index, item);
        }

        /// <summary>
        /// Removes an instance of <see cref="T:System.Collections.Generic.IList&lt;T&gt;"/> 
        /// from the underlying collection.
        /// </summary>
        /// <param name="item">
        /// The collection to remove.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="item"/> is removed from the collection and 
        /// <b>false</b> if it wasn't in the collection.
        /// </returns>
        public bool Remove(IList<T> item)
        {
            return data.Remove(item);
        }

        /// <summary>
        /// Removes the instance of <see cref="T:System.Collections.Generic.IList&lt;T&gt;"/> at
        /// the specified index.
        /// </summary>
        /// <param name="index">
        /// A nonnegative index indicating the collection to remove.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index"/> is less than zero or greater than
        /// or equal to <b>Count</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// The collection is read-only.
        /// </exception>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (IsReadOnly)
            {
                // Removal reuses the message for adding to a read-only collection.
                throw new NotSupportedException(ErrorMessages.AttemptedToAddToReadOnlyCollection);
            }

            data.RemoveAt(index);
        }
        #endregion
    }
}
