namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Uses an enumerated list of combinationCollection,
    /// consuming the collection and iterating through each test case as per the user 
    /// specified combinationCollection (constraints, legal tests, distribution, etc.)
    /// </summary>
    public abstract class CombinatorialEnumerator : IEnumerator<DataRow>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CombinatorialEnumerator"/> class.
        /// </summary>
        /// <param name="combinationCollection">the collection of combinationCollection</param>
        protected CombinatorialEnumerator(CombinationCollection combinationCollection)
        {
            if (combinationCollection == null)
            {
                throw new ArgumentNullException("combinationCollection");
            }

            this.CollectionSource = combinationCollection;
        }

        /// <summary>
        /// Finalizes an instance of the CombinatorialEnumerator class
        /// </summary>
        ~CombinatorialEnumerator()
        {
            // Finalizer runs Dispose with false so the current row's table, a managed object, is
            // left alone.
            this.Dispose(false);
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        public DataRow Current { get; private set; }

        /// <summary>
        /// Gets current in the CombinationCollection
        /// </summary>
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
        
        /// <summary>
        /// Gets or sets the collection of combinationCollection
        /// </summary>
        protected CombinationCollection CollectionSource { get; set; }

        /// <summary>
        /// Disposes of this enumerator
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds the state of the current combinationCollection into the current test case
        /// </summary>
        protected void BuildCurrent()
        {
            // Current is the collection's current row itself, so the row belongs to the
            // collection's table.
            this.Current = this.CollectionSource.Current;
        }

        /// <summary>
        /// Resets to the first combinationCollection of this collection
        /// </summary>
        public virtual void Reset()
        {
            // Reset only rewinds each expanded value list; Current keeps the last row until the
            // next build.
            for (int i = 0; i < this.CollectionSource.ExpandedValuesList.Count; i++)
            {
                this.CollectionSource.ExpandedValuesList[i].Reset();
            }
        }

        /// <summary>
        /// Advances the enumerator to the nextBuild combinationCollection of the collection.
        /// </summary>
        /// <returns>True if the enumerator was successfully advanced to the nextBuild combinationCollection, false if
        /// the enumerator has passed the end of the collection</returns>
        public abstract bool MoveNext();

        /// <summary>
        /// Disposes of resources
        /// </summary>
        /// <param name="disposing">Indicator of explicit call to disposal</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.Current != null)
            {
                // Disposing the enumerator disposes the table behind the last row, which the
                // collection source shares.
                this.Current.Table.Dispose();
            }
        }

        /// <summary>
        /// Indicates if a combination is valid based on the given constraints
        /// </summary>
        /// <param name="testCase">test case to check</param>
        /// <returns>True is it is a valid combination, false otherwise</returns>
        protected bool IsValidCombination(DataRow testCase)
        {
            if (testCase == null)
            {
                throw new ArgumentNullException("testCase");
            }

            // A null row is rejected here so the collection's check never receives null.
            return this.CollectionSource.IsValidCombination(testCase);
        }
    }
}
