namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// Helper class for combining row collections using NWise.
    /// </summary>
    public class NWiseHelper
    {
        /// <summary>
        /// Using ref type (int[]) so we can simply call FindNextTupleIndexes(currentNTupleIndex) instead of currentNTupleIndex = FindNextTupleIndexes(currentNTupleIndex).
        /// </summary>
        private int[] currentNTupleIndex;
        /// <summary>
        /// Number of collections in each tuple; currentNTupleIndex always holds this many strictly
        /// increasing indexes into ExpandedValuesList.
        /// </summary>
        private int orderN;

        /// <summary>
        /// Initializes a new instance of the NWiseHelper class.
        /// </summary>
        /// <param name="seed">Contains the seed state data used in combining the row collections.</param>
        /// <param name="orderN">The N factor of the NWise combination.</param>
        /// <param name="expandedValuesList">The combinatorial values to choose from.</param>
        /// <param name="coveredPairs">A dictionary of strings (pairs) that indicated they have been combined already.</param>
        public NWiseHelper(Seed seed, int orderN, IList<ExpandedValueCollection> expandedValuesList, IDictionary<string, int> coveredPairs)
        {
            // Only coveredPairs is checked; a null expandedValuesList fails later, at the first
            // MoveNext or tuple id lookup.
            if (coveredPairs == null)
            {
                throw new ArgumentNullException("coveredPairs");
            }

            this.orderN = orderN;
            this.currentNTupleIndex = new int[orderN];

            // The first tuple is {0, 1, ..., N-1}, the lowest N-combination of collections; for N
            // = 2 that is {0, 1}.
            for (int i = 0; i < orderN; i++)
            {
                this.currentNTupleIndex[i] = i;
            }

            this.CoveredPairs = coveredPairs;
            this.ExpandedValuesList = expandedValuesList;
            this.Seed = seed;
        }

        /// <summary>
        /// Gets the dictionary of covered permutations
        /// </summary>
        public IDictionary<string, int> CoveredPairs
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the seed generator
        /// </summary>
        public Seed Seed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the list of collections to choose from.
        /// </summary>
        private IList<ExpandedValueCollection> ExpandedValuesList
        {
            get;
            set;
        }

        /// <summary>
        /// Adds possible N-wise combinations to list of covered pairs.
        /// This is done before we run a NWiseHelper collection process
        /// so we do not select a tuple which covers a pair from a previous process.
        /// </summary>
        public void AddCoveredTupleCombinations()
        {
            // A local tuple is walked so the shared cursor in currentNTupleIndex keeps its
            // position.
            int[] tuple = new int[this.orderN];
            for (int i = 0; i < this.orderN; i++)
            {
                tuple[i] = i;
            }

            do
            {
                // Only the current index of each collection goes into the id, so this marks the
                // values selected right now across every collection tuple.
                if (!this.CoveredPairs.ContainsKey(this.GetTupleCombinationId(tuple)))
                {
                    this.CoveredPairs.Add(this.GetTupleCombinationId(tuple), 1);
                }
            } while (this.FindNextTupleIndexes(tuple));
        }

        /// <summary>
        /// Moves to the next grouping of values based on N-wise combinations.
        /// </summary>
        /// <returns>True if currently at a valid combination, false otherwise.</returns>
        public bool MoveNext()
        {
            // Advances the last collection of the tuple first, like an odometer, dropping back to
            // earlier positions as each one runs out.
            int activeTupleIndex = this.orderN - 1;

            while (activeTupleIndex >= 0)
            {
                // SetNext returning false means this collection has no further value, so the next
                // position to the left is tried.
                if (!this.ExpandedValuesList[this.currentNTupleIndex[activeTupleIndex]].SetNext())
                {
                    activeTupleIndex--;
                }
                else
                {
                    // An id already covered is skipped; the cursor resets to the last position so
                    // the search carries on from the new value.
                    if (this.CoveredPairs.ContainsKey(this.GetTupleCombinationId(this.currentNTupleIndex)))
                    {
                        activeTupleIndex = this.orderN - 1;
                    }
                    else
                    {
                        // An uncovered combination was found, and the loop stops with
                        // activeTupleIndex still non-negative.
                        break;
                    }
                }
            }

            // Every position ran out, so this collection tuple has nothing new left and the next
            // tuple of collections is tried.
            if (activeTupleIndex < 0)
            {
                if (!this.FindNextTupleIndexes(this.currentNTupleIndex))
                {
                    return false;
                }
                else
                {
                    // Every collection is reset, not only the tuple members, so the new tuple
                    // starts from each collection's first value.
                    foreach (ExpandedValueCollection valuesCollection in this.ExpandedValuesList)
                    {
                        valuesCollection.Reset();
                    }

                    // Recursion depth grows by one for each tuple that gives no uncovered
                    // combination, at most the number of N-combinations of collections.
                    return this.MoveNext();
                }
            }
            else
            {
                // Collections outside the tuple get random values so each variant still has a
                // value for every parameter.
                this.RandomizeOtherValues();
                return true;
            }
        }

        /// <summary>
        /// ValueCollections, for pipewise execution, need to have their elements changed per each permutation so dependent orders will be used.
        /// When using this technique, the dataset order does not matter, so don't worry about indexing error - will have all possible combinations to use.
        /// </summary>
        public void RandomizeOtherValues()
        {
            // Tuple members are skipped because their values carry the combination being covered.
            for (int i = 0; i < this.ExpandedValuesList.Count; i++)
            {
                bool itemIsExcluded = false;

                for (int j = 0; j < this.orderN; j++)
                {
                    if (i == this.currentNTupleIndex[j])
                    {
                        itemIsExcluded = true;
                        break;
                    }
                }

                // Item can be in the currently permutated set.
                if (!itemIsExcluded)
                {
                    // The range passed to Seed.Next is 0 to Count - 1; whether the upper bound can
                    // be returned depends on Seed.Next.
                    this.ExpandedValuesList[i].CurrentIndex = this.Seed.Next(0, this.ExpandedValuesList[i].Count - 1);
                }
            }
        }

        /// <summary>
        /// Resets the combinatorial objects to their default and resets covered pairs list.
        /// </summary>
        public void Reset()
        {
            // Restores the first tuple {0, ..., N-1} and clears the coverage shared through the
            // constructor argument, so other holders of that dictionary see it emptied.
            for (int i = 0; i < this.orderN; i++)
            {
                this.currentNTupleIndex[i] = i;
            }

            this.CoveredPairs.Clear();

            foreach (ExpandedValueCollection valuesCollection in this.ExpandedValuesList)
            {
                valuesCollection.Reset();
            }
        }

        /// <summary>
        /// Finds the next N-wise index for combinations.
        /// </summary>
        /// <param name="tuple">thel lement to set to the next permutation.</param>
        /// <returns>True if tuple was updated, false otherwise.</returns>
        private bool FindNextTupleIndexes(int[] tuple)
        {
            // i is the index in the tuple list of what currently being changed.
            for (int i = this.orderN - 1; i >= 0; i--)
            {
                // Position i may go up to Count - orderN + i, which leaves room for the larger
                // indexes after it; with Count = 4 and N = 2, {0, 3} moves to {1, 2}.
                tuple[i]++;
                if (tuple[i] < this.ExpandedValuesList.Count - this.orderN + i + 1)
                {
                    // Positions after i restart just above their left neighbour, which keeps the
                    // indexes strictly increasing.
                    for (int j = i + 1; j < this.orderN; j++)
                    {
                        tuple[j] = tuple[j - 1] + 1;
                    }

                    return true;
                }
            }

            // Reached after the last tuple, for example {2, 3} when Count = 4 and N = 2; by then
            // the array has been incremented beyond its valid range.
            return false;
        }

        /// <summary>
        /// Gets the current id for the given tuple. This is a string of index+value[index] pairs used to check the coverage collection cache.
        /// </summary>
        /// <param name="tuple">Index of elements from the Nth element that are used.</param>
        /// <returns>String ID</returns>
        private string GetTupleCombinationId(int[] tuple)
        {
            // Each pair is written as "collectionIndex,valueIndex,", so tuple {0, 2} with current
            // indexes 1 and 3 gives "0,1,2,3,".
            string id = string.Empty;

            for (int i = 0; i < tuple.Length; i++)
            {
                id += tuple[i].ToString(CultureInfo.InvariantCulture) + "," + this.ExpandedValuesList[tuple[i]].CurrentIndex.ToString(CultureInfo.InvariantCulture) + ",";
            }

            return id;
        }
    }
}
