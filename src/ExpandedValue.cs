using System;
using Microsoft.Test.MaDLybZ;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Represents an object that has been expanded. 
    /// </summary>
    public sealed class ExpandedValue
    {
        /// <summary>
        /// Used only when there is no selector; a value built from a selector keeps null here.
        /// </summary>
        private object data;

        /// <summary>
        /// Instantiates a new instance of <see cref="Microsoft.Test.DataDriven.ExpandedValue"/>.
        /// </summary>
        /// <param name="data">
        /// The expanded data.
        /// </param>
        /// <param name="underlyingType">
        /// The underlying type of the data.
        /// </param>
        public ExpandedValue(object data, Type underlyingType) : this(data, null, underlyingType)
        {
        }

        /// <summary>
        /// Instantiates a new instance of <see cref="Microsoft.Test.DataDriven.ExpandedValue"/>.
        /// </summary>
        /// <param name="selector">
        /// The selector to use for generating data pertinent to this result.
        /// </param>
        /// <param name="underlyingType">
        /// The underlying type of the data.
        /// </param>
        public ExpandedValue(ISelectableData selector, Type underlyingType) : this(null, selector, underlyingType)
        {
        }

        /// <summary>
        /// At most one of data and selector is set by the public constructors; the selector decides
        /// which one Data returns.
        /// </summary>
        private ExpandedValue(object data, ISelectableData selector, Type underlyingType)
        {
            this.data = data;
            this.Selector = selector;
            ExpandedValueType = underlyingType;
        }

        /// <summary>
        /// Gets the data for this result.
        /// </summary>
        public object Data
        {
            get
            {
                if (!this.IsRandomlySelectable)
                {
                    return this.data;
                }
                else
                {
                    // Each read draws a new value and advances the selector's random state, so
                    // reading Data twice can give different values.
                    return this.Selector.NextObject();
                }
            }
        }

        /// <summary>
        /// Gets whether this instance has a randomly selected value.
        /// </summary>
        public bool IsRandomlySelectable
        {
            get
            {
                // A selector always wins, so a value built from a selector never returns stored
                // data.
                return this.Selector != null;
            }
        }

        /// <summary>
        /// Gets the selector, if any, for this data collection.
        /// </summary>
        public ISelectableData Selector { get; private set;  }

        /// <summary>
        /// Gets the type of the expanded value.
        /// </summary>
        /// <remarks>
        /// This type might not be consistent across columns or rows for a given 
        /// MethodInfo's parameter type.
        /// </remarks>
        public Type ExpandedValueType { get; private set; }

        /// <summary>
        /// Reseeds the randomly selectable data with a new seed.
        /// </summary>
        /// <param name="seed">
        /// The seed to establish.
        /// </param>
        public void ReseedSelector(Seed seed)
        {
            // A null seed throws even when there is no selector to reseed.
            if (seed == null)
            {
                throw new ArgumentNullException("seed");
            }

            if (this.Selector != null)
            {
                // The seed object is handed over as is, so selectors reseeded from the same Seed
                // share its state.
                this.Selector.Seed = seed;
            }
        }
    }
}
