namespace Microsoft.Test.DataDriven
{
    using System;
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;

    /// <summary>
    /// Attribute to mark a method to use combinatorial enumeration to generate variants
    /// </summary>
    /// <example>
    /// <code>
    ///     [CombinatorialAttribute(Order = 2)]
    ///     public void BadArgumentTest(string arg1, AccessType arg2)
    ///     {
    ///         File.OpenText(arg1);
    ///     }
    /// </code>
    /// </example>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public sealed class CombinatorialAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the CombinatorialAttribute
        /// </summary>
        public CombinatorialAttribute()
        {
        }

        /// <summary>
        /// Gets or sets the configured Order attribute (i.e. the "N" in Pairwise, Minwise, etc...)
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the constraints that combinations must satisfy for the variant to be executed.
        /// </summary>
        public string[] Constraints { get; set; }

        /// <summary>
        /// Gets or sets the first constraint; setting it replaces all constraints.
        /// </summary>
        public string Constraint
        {
            get
            {
                // An empty Constraints array reads back as null, the same as when no constraints
                // were set.
                if (this.Constraints != null && this.Constraints.Length >= 1)
                {
                    return this.Constraints[0];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                // Assigning null yields a one-element array holding null, not a null array.
                this.Constraints = new string[] { value };
            }
        }

        /// <summary>
        /// Post Processes this instance of attribute to create a ProcessorData
        /// </summary>
        /// <param name="sender">object raising the event</param>
        /// <param name="args">ProcessorDiscoveryEventArgs which gives further information about the event context</param>
        [DataDrivenProcessor]
        public void ProcessCombinatorialAttribute(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The processor is replaced rather than combined, so with several of these attributes
            // on one method the last processed wins.
            args.Processor = new OrderProcessor(this.Order, this.Constraints);
        }
    }
}
