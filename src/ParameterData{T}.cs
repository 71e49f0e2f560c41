namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.Extensions;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// Class used to represent a parameter for data driven processing.
    /// </summary>
    /// <typeparam name="T">The type of the parameter.</typeparam>
    public class ParameterData<T> : ParameterData
    {
        public ParameterData()
            : base(typeof(T))
        {
            this.AllValueSets = new CompoundCollection<T>();
            this.EquivalentSets = new EquivalentSetCollection<T>();
        }

        public ParameterData(string name)
            : this()
        {
            this.Name = name;
        }

        public CompoundCollection<T> AllValueSets
        {
            get;
            private set;
        }

        public EquivalentSetCollection<T> EquivalentSets
        {
            get;
            private set;
        }

        /// <summary>
        /// Values of the wrong type are dropped without an error; null is kept only for reference
        /// types. Example: for int, {1, "a", null} keeps only 1.
        /// </summary>
        public override void AddAllValuesSet(IEnumerable data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            IList<T> values = new List<T>();
            foreach (object value in data)
            {
                // Ignore invalid values
                if (value is T || (!this.ParameterType.IsValueType && value == null))
                {
                    values.Add((T)value);
                }
            }

            this.AllValueSets.Add(values);
        }

        /// <summary>
        /// Adds the specified data as an equivalent set. These will be combined using linear combinatorial expansion.
        /// The same seed will be used for every generation of the specified set.
        /// </summary>
        /// <param name="values">The values to be added.</param>
        /// <param name="seed">The seed to seed the specified set with.</param>
        public ISelectableData<T> AddAsEquivalentSet(IList<T> values, Seed seed)
        {
            // The list is wrapped without copying, so later changes to values show through.
            ISelectableData<T> selectableData = new SelectableList<T>(values, seed);

            this.EquivalentSets.Add(selectableData);

            return selectableData;
        }

        /// <summary>
        /// Adds the specified data as an equivalent set. These will be combined using linear combinatorial expansion.
        /// The same seed will be used for every generation of the specified set.
        /// </summary>
        /// <param name="values">The values to be added.</param>
        /// <param name="seed">The seed to seed the specified set with.</param>
        /// <param name="count">The number of lists to create.</param>
        public void AddAsEquivalentSet(IList<T> values, Seed seed, int count)
        {
            // A count below 1 is rejected, so every call adds at least one set.
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            for (int i = 0; i < count; i++)
            {
                // Every copy shares the same seed and list, so all copies select identically.
                SelectableList<T> selectableData = new SelectableList<T>(values, seed);

                this.EquivalentSets.Add(selectableData);
            }
        }

        /// <summary>
        /// Adds the specified data as an equivalent set. These will be combined using linear combinatorial expansion.
        /// A seed will be generated when each set is generated.
        /// </summary>
        /// <param name="values">The values to be added.</param>
        public ISelectableData<T> AddAsEquivalentSet(IList<T> values)
        {
            // A fresh seed is drawn per call, so separate calls select independently.
            return this.AddAsEquivalentSet(values, Seed.NextSeed());
        }

        /// <summary>
        /// Adds the specified data as an equivalent set. This will be combined using linear combinatorial expansion.
        /// A seed will be generated when each set is generated.
        /// </summary>
        /// <param name="values">The values to be added.</param>
        /// <param name="count">The number of lists to create.</param>
        public void AddAsEquivalentSet(IList<T> values, int count)
        {
            this.AddAsEquivalentSet(values, Seed.NextSeed(), count);
        }

        /// <summary>
        /// Adds the specified <see cref="FactorySet&lt;T&gt;"/> as an equivalent set. These will be
        /// combined using linear combinatorial expansion. The same seed as the specified
        /// <see cref="FactorySet&lt;T&gt;"/> will be used for every generation of the set.
        /// </summary>
        /// <param name="toAdd">The <see cref="FactorySet&lt;T&gt;"/> to be added.</param>
        public SelectableFactorySet<T> AddAsEquivalentSet(FactorySet<T> toAdd)
        {
            SelectableFactorySet<T> factorySet = new SelectableFactorySet<T>(toAdd);

            this.EquivalentSets.Add(factorySet);

            return factorySet;
        }

        /// <summary>
        /// Adds the specified <see cref="FactorySet&lt;T&gt;"/> as an equivalent set. These will be
        /// combined using linear combinatorial expansion. The same seed as the specified
        /// <see cref="FactorySet&lt;T&gt;"/> will be used for every generation of the set.
        /// </summary>
        /// <param name="toAdd">The <see cref="FactorySet&lt;T&gt;"/> to be added.</param>
        /// <param name="count">The number of lists to create.</param>
        public void AddAsEquivalentSet(FactorySet<T> toAdd, int count)
        {
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            for (int i = 0; i < count; i++)
            {
                SelectableFactorySet<T> factorySet = new SelectableFactorySet<T>(toAdd);

                this.EquivalentSets.Add(factorySet);
            }
        }

        public override void AddSelectableData(ISelectableData data)
        {
            // OfType<T> is called on the selectable data here; its filtering belongs to that type.
            this.EquivalentSets.Add(data.OfType<T>());
        }

        /// <summary>
        /// Each equivalent set counts as one value. Example: value sets of 3 and 2 items plus 4
        /// equivalent sets give 9.
        /// </summary>
        public override long CalculateExpandedValueCount()
        {
            long count = 0;

            this.AllValueSets.ForEach(valueSet => count += valueSet.Count);
            count += this.EquivalentSets.Count;

            return count;
        }

        public override ExpandedValueCollection ExpandValues()
        {
            long count = this.CalculateExpandedValueCount();
            if (count > int.MaxValue)
            {
                throw new OverflowException(ErrorMessages.AttemptToExpandPastMaxInt);
            }

            ExpandedValueCollection results = new ExpandedValueCollection(checked((int)count));

            foreach (IList<T> valueSet in this.AllValueSets)
            {
                foreach (T value in valueSet)
                {
                    results.Add(new ExpandedValue(value, typeof(T)));
                }
            }

            // Equivalent sets are passed as the selectable objects themselves, to be drawn from
            // later, not expanded into values.
            this.EquivalentSets.ForEach(selectableData => results.Add(new ExpandedValue(selectableData, typeof(T))));

            return results;
        }

        public void MergeWith(ParameterData<T> toMergeWith)
        {
            if (toMergeWith == null)
            {
                throw new ArgumentNullException("toMergeWith");
            }

            // Sets are shared by reference, not copied.
            toMergeWith.AllValueSets.ForEach(allValueSet => this.AllValueSets.Add(allValueSet));
            toMergeWith.EquivalentSets.ForEach(equivalentSet => this.EquivalentSets.Add(equivalentSet));
        }
    }
}
