namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// A source for generating EventArgs for pre-expansion events.
    /// </summary>
    public class PreExpansionEventArgs : DataEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the PreExpansionEventArgs class.
        /// </summary>
        /// <param name="parameters">The set of variadic parameter objects for the processing event.</param>
        /// <param name="rows">The rows of data for this event.</param>
        /// <param name="target">The object that will be used to expand or combine the values in this view.</param>
        /// <param name="method">The method that defieds this test.</param>
        /// <param name="seed">The repeatable seed generator used to create the seed for variants.</param>
        /// <param name="combinationCollectionType">The type to create for combinatorial collections.</param>
        /// <param name="constraints">A collection of constraints that are applied to variants.</param>
        public PreExpansionEventArgs(IList<ParameterData> parameters, CompoundCollection<object> rows, object target, MethodInfo method, Seed seed, Type combinationCollectionType, System.Collections.Generic.IEnumerable<System.Delegate> constraints)
            : base(parameters, rows)
        {
            this.Target = target;
            this.Seed = seed;
            this.CombinatorialCollectionType = combinationCollectionType;
            this.MethodInfo = method;
            // The caller's sequence is copied, so processors can add constraints without changing
            // it.
            this.Constraints = constraints != null ? new System.Collections.Generic.List<Delegate>(constraints) : new System.Collections.Generic.List<Delegate>();
        }

        /// <summary>
        /// Gets or sets The default collection type to use when combining the variable sets. If null while expanding, the processor may set the default
        /// to be container in this property.
        /// </summary>
        public Type CombinatorialCollectionType
        {
            // Set by an earlier handler, for example OrderProcessor, before expansion reads it.
            get;
            set;
        }

        /// <summary>
        /// Gets a collection of constraints that must be true in order to have a specific combination of variables.
        /// </summary>
        public IList<Delegate> Constraints
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets an object that will be used to target the expanded method, if needed.
        /// </summary>
        public object Target
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the method that defines this test.
        /// </summary>
        public MethodInfo MethodInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the order to use if the combination collection is based on some order for testing (NWise, etc...).
        /// </summary>
        public int Order
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the seed generator to use while combining values.
        /// </summary>
        public Seed Seed
        {
            get;
            set;
        }
    }
}
