namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// Encapsulates creation of different combinations
    /// </summary>
    public class Combination
    {
        /// <summary>
        /// Default value handed to the collection created by RandomCombinations.
        /// </summary>
        private const int DefaultRandomCombinations = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="Combination"/> class
        /// </summary>
        /// <param name="seed">Seed to use for pesudo randomly computing pairs and subsequent combinations</param>
        /// <param name="parameters">Argument Collections to do computing pair and combinations from</param>
        public Combination(Seed seed, params ParameterData[] parameters)
        {
            // All three checks run before any state is set, so a rejected call leaves no partially
            // built instance.
            if (seed == null)
            {
                throw new ArgumentNullException("seed");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // At least one parameter is required because the schema and every combination
            // collection are built from one column per parameter.
            if (parameters.Length == 0)
            {
                throw new ArgumentException("Must specify at least one parameter", "parameters");
            }

            this.Constraints = new List<Delegate>();
            this.Parameters = parameters;
            this.Seed = seed;
        }

        /// <summary>
        /// Gets the constraints for this test combination
        /// </summary>
        public IList<Delegate> Constraints { get; private set; }

        /// <summary>
        /// Gets a collection of combinations which will test our variant implementation in every combination.
        /// </summary>
        public NWiseCombinationCollection FullCombinations
        {
            get
            {
                // The order passed is the parameter count, so every parameter takes part in each
                // conjunct and all value combinations are covered.
                return new NWiseCombinationCollection(this.Seed, this.Parameters.Count, this.CreateExpandedParameterValues(), this.CreateTestSchema(), this.Constraints);
            }
        }

        /// <summary>
        /// Gets a collection where every input parameter is tested on at least once (minimal cross-coverage)
        /// </summary>
        public NWiseCombinationCollection MinimumCombinations
        {
            get
            {
                // Every property call builds fresh expanded values and a fresh schema table;
                // nothing is cached between calls.
                return new NWiseCombinationCollection(this.Seed, 1, this.CreateExpandedParameterValues(), this.CreateTestSchema(), this.Constraints);
            }
        }

        /// <summary>
        /// Gets a collection where all permutations of pairs between input parameters is covered
        /// </summary>
        public NWiseCombinationCollection PairWiseCombinations
        {
            get
            {
                return new NWiseCombinationCollection(this.Seed, 2, this.CreateExpandedParameterValues(), this.CreateTestSchema(), this.Constraints);
            }
        }

        /// <summary>
        /// Gets a collection of inputs to test our variants.  The parameters only will appear in conjuncts not longer than the specified 
        /// partition size.  Additionally, the partition size of a pair of inputs will induce the same conjuncts as having the 
        /// parameters appear in the inverse partition size.  For example the conjuncts for p1-2 will be identical to p1-3, p2-1, 
        /// and p3-1.  This allows us to constrain the selection to a given number of inputs while reducing duplication of test
        /// inputs.
        /// </summary>
        public RandomCombinationCollection RandomCombinations
        {
            get
            {
                // The random collection is always handed the fixed default of 100 rather than a
                // caller-chosen amount.
                return new RandomCombinationCollection(this.Seed, this.CreateExpandedParameterValues(), this.CreateTestSchema(), this.Constraints, DefaultRandomCombinations);
            }
        }

        /// <summary>
        /// Gets or sets the Seed to use in a Pseudo-Random way for computing pairs and subsequent combinations
        /// </summary>
        public Seed Seed { get; set; }

        /// <summary>
        /// Gets the collection of parameters on which we can test variants
        /// </summary>
        protected IList<ParameterData> Parameters { get; private set; }

        /// <summary>
        /// Adds a constraint to the overall combination generation collection
        /// </summary>
        /// <param name="constraint">Constraint to add</param>
        public void AddConstraintDelegate(Delegate constraint)
        {
            // Delegate constraints are checked against the parameter list, while Constraint
            // objects below are added without that signature check.
            this.ValidateConstraint(constraint);
            this.Constraints.Add(constraint);
        }

        /// <summary>
        /// Adds a constraint to the overall combination generation collection
        /// </summary>
        /// <param name="constraint">Constraint to add</param>
        public void AddConstraint(Constraint constraint)
        {
            if (constraint == null)
            {
                throw new ArgumentNullException("constraint");
            }

            this.Constraints.Add(constraint);
        }

        /// <summary>
        /// Creates the expanded values for every input parameter
        /// </summary>
        /// <returns>Collection of Collections of ExpandedValues for every given input parameter</returns>
        public IList<ExpandedValueCollection> CreateExpandedParameterValues()
        {
            List<ExpandedValueCollection> toRet = new List<ExpandedValueCollection>();
            foreach (ParameterData data in this.Parameters)
            {
                toRet.Add(data.ExpandValues());
            }

            return toRet;
        }

        /// <summary>
        /// Creates a DataTable schema from provided parameters
        /// </summary>
        /// <returns>DataTable with schema initialized</returns>
        public DataTable CreateTestSchema()
        {
            // The table is disposed on any failure while adding columns, so a bad type or
            // duplicate name does not leak it.
            DataTable table = new DataTable("Test Case Schema");
            try
            {
                // Invariant culture keeps sorting and formatting of column data independent of the
                // machine's locale.
                table.Locale = CultureInfo.InvariantCulture;
                foreach (ParameterData data in this.Parameters)
                {
                    DataColumn newInputColumn = new DataColumn();
                    newInputColumn.DataType = data.ParameterType;
                    // Column names come from parameter names, so two parameters with the same name
                    // make Columns.Add throw.
                    newInputColumn.ColumnName = data.Name;
                    table.Columns.Add(newInputColumn);
                }
            }
            catch
            {
                table.Dispose();
                throw;
            }

            return table;
        }

        /// <summary>
        /// Gets a collection of combinations to test our variants that will test all n-wise permutations of input
        /// </summary>
        /// <param name="order">Order to base combinations on</param>
        /// <returns>Collection of TestCases</returns>
        public NWiseCombinationCollection GetNWiseCombination(int order)
        {
            // The order is passed through unchecked; range validation, if any, is left to the
            // collection.
            return new NWiseCombinationCollection(this.Seed, order, this.CreateExpandedParameterValues(), this.CreateTestSchema(), this.Constraints);
        }

        private void ValidateConstraint(Delegate constraint)
        {
            if (constraint == null)
            {
                throw new ArgumentNullException("constraint");
            }

            MethodInfo method = constraint.Method;
            // A constraint must be a predicate returning bool over exactly the parameters, in the
            // same order and with identical types.
            if (method.ReturnType != typeof(bool))
            {
                throw new ArgumentException("Constraint return type must be bool");
            }

            ParameterInfo[] parameters = method.GetParameters();
            if (parameters == null)
            {
                throw new ArgumentException("Constraint must have at least one parameter");
            }

            if (parameters.Length != this.Parameters.Count)
            {
                throw new ArgumentException("Constraint parameter input length mismatch");
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                // Types must match exactly; a constraint taking a base type or interface of a
                // parameter type is rejected.
                if (parameters[i].ParameterType != this.Parameters[i].ParameterType)
                {
                    throw new ArgumentException("Constraint parameter type mismatch");
                }
            }
        }
    }
}
