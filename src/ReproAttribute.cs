using System;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Indicates the test method is a repro for a particular set of data driven variations.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This attribute is checked first in discovery, so if any repro attributes is present the
    /// complete list of variations with the given index will be generated, even if it would not
    /// normally be included in the enumerated set.
    /// </para>
    /// </remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class ReproAttribute : Attribute
    {
        /// <summary>
        /// Nullable fields keep "not given" apart from an explicit 0; the public properties map
        /// both to 0, but the processor receives the nullable values.
        /// </summary>
        private int? workItemId;
        private int? variationIndex;

        /// <summary>
        /// Instantiates a new instance of ReproAttribute.
        /// </summary>
        /// <param name="seed">
        /// The current seed.
        /// </param>
        /// <param name="variation">
        /// The variation to repro.
        /// </param>
        public ReproAttribute(int seed, int variation)
            : this(seed)
        {
            // Calls this(seed) first, which nulls variationIndex, so the index must be assigned
            // after it.
            this.Variation = variation;
            this.OnlyRepro = false;
        }

        /// <summary>
        /// Instantiates a new instance of ReproAttribute.
        /// </summary>
        /// <param name="seed">
        /// The seed to repro.
        /// </param>
        public ReproAttribute(int seed)
        {
            this.Seed = seed;
            // Not given until WorkItem is set; a value set through the property, even 0, is passed
            // on as a non-null id.
            this.workItemId = null;
            this.variationIndex = null;
        }

        /// <summary>
        /// Gets the seed.
        /// </summary>
        public int Seed
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the variation to repro. May be 0 if not specified.
        /// </summary>
        public int Variation
        {
            get
            {
                return this.variationIndex ?? 0;
            }

            private set
            {
                this.variationIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the work item ID to log this repro against. May be 0 if not specified.
        /// </summary>
        public int WorkItem
        {
            get
            {
                return this.workItemId ?? 0;
            }

            set
            {
                this.workItemId = value;
            }
        }

        /// <summary>
        /// Gets or sets whether only the given variant index is generated (regardless of whether it would be normally be
        /// emitted with the current combinatorics) and emitted.
        /// </summary>
        public bool OnlyRepro { get; set; }
        
        /// <summary>
        /// Processes the ReproAttribute.
        /// </summary>
        /// <param name="sender">
        /// The object sending the call.
        /// </param>
        /// <param name="args">
        /// The ProcessorDiscoveryEventArgs containing any event data.
        /// </param>
        [DataDrivenProcessor]
        public void ProcessReproAttribute(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Passes the raw nullable fields, not the 0-defaulted properties, along with the seed
            // from the discovery args.
            args.Processor = new ReproductionProcessor(this.Seed, this.variationIndex, args.Seed, this.workItemId, this.OnlyRepro);
        }
    }
}
