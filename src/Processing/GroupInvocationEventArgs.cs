namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A base event source for events that concern a group of variants.
    /// </summary>
    public abstract class GroupInvocationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the GroupInvocationEventArgs class.
        /// </summary>
        /// <param name="executionInformation">The execution information of the variants in the group.</param>
        protected GroupInvocationEventArgs(IList<VariantExecutionInformation> executionInformation)
        {
            // Derived constructors that pass null on to this base end up here and throw with this
            // parameter name.
            if (executionInformation == null)
            {
                throw new ArgumentNullException("executionInformation");
            }

            // The list is stored as given, not copied, so later changes by the caller remain
            // visible here.
            this.ExecutionInformation = executionInformation;
        }

        /// <summary>
        /// Gets the execution information of the variants in the group.
        /// </summary>
        public IList<VariantExecutionInformation> ExecutionInformation
        {
            get;
            private set;
        }
    }
}
