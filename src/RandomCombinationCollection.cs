using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Test.MaDLybZ;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Represents a collection of combinations evaluted pseudo-randomly.
    /// </summary>
    public class RandomCombinationCollection : CombinationCollection
    {
        private int maxIterations;

        /// <summary>
        /// Instantiates a new instance of RandomCombinationCollection.
        /// </summary>
        /// <param name="seed">
        /// The seed to use.
        /// </param>
        /// <param name="expandedValues">
        /// The list of expanded values.
        /// </param>
        /// <param name="testSchema">
        /// The schema of the variation solutions, including types and ordinals.
        /// </param>
        /// <param name="constraints">
        /// The set of constraints to solve for.
        /// </param>
        /// <param name="maxIterations">
        /// The maximum number of iterations to find variation solutions.
        /// </param>
        public RandomCombinationCollection(
            Seed seed,
            IList<ExpandedValueCollection> expandedValues,
            DataTable testSchema,
            IList<Delegate> constraints,
            int maxIterations)
            : base(seed, 0, expandedValues, testSchema, constraints)
        {
            // A count of 0 or less makes the enumerator yield no rows.
            this.maxIterations = maxIterations;
        }

        /// <summary>
        /// Gets a Enumerator that will iterate over the collection.
        /// </summary>
        /// <returns>
        /// An enumerator of type <see cref="IEnumerator"/> that will enumerate over the
        /// collection.
        /// </returns>
        public override IEnumerator<DataRow> GetEnumerator()
        {
            // Rows are drawn independently, so the same combination may come back more than once.
            for (int i = 0; i < this.maxIterations; i++)
            {
                DataRow row = this.TestSchema.NewRow();
                for (int j = 0; j < this.ExpandedValuesList.Count; j++)
                {
                    // Next(0, Count - 1) picks from the bounds given. If the upper bound is
                    // exclusive, as in System.Random, the last value is never chosen; with Count 3
                    // only indices 0 and 1 are reached. A list with Count 1 gives Next(0, 0).
                    object data =
                        this.ExpandedValuesList[j][
                            this.Seed.Next(0, this.ExpandedValuesList[j].Count - 1)].Data;

                    // Columns are filled by position, so the j-th expanded value list must match
                    // the j-th schema column.
                    row[j] = data;
                }

                // The row is never added to the table; callers receive detached rows.
                yield return row;
            }
        }
    }
}
