namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Reflection;
    using System.Linq;

    /// <summary>
    /// A source for tracking post-expansion events.
    /// </summary>
    public class PostExpansionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the PostExpansionEventArgs class.
        /// </summary>
        /// <param name="expandedData">The value collecions that were expanded.</param>
        /// <param name="rows">The rows of data.</param>
        /// <param name="target">An instance of the type (method) that owns this data.</param>
        /// <param name="method">The method that contains this data.</param>
        public PostExpansionEventArgs(CombinationCollection expandedData, CompoundCollection<object> rows, object target, MethodInfo method)
        {
            if (expandedData == null)
            {
                throw new ArgumentNullException("expandedData");
            }

            // Converted at once, so later changes to the source combination collection are not
            // seen here.
            this.ExpandedData = expandedData.CreateCompoundCollection();
            this.Rows = rows;
            this.Target = target;
            this.MethodInfo = method;
        }

        /// <summary>
        /// Gets the number of tests in the value collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Either part may be null and then counts as zero.
                int count = this.ExpandedData != null ? this.ExpandedData.Count : 0;
                count += this.Rows != null ? this.Rows.Count : 0;

                return count;
            }
        }

        /// <summary>
        /// Gets the expanded data for this AttributeValueCollection.
        /// </summary>
        public CompoundCollection<object> ExpandedData
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the method that contains this data.
        /// </summary>
        public MethodInfo MethodInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public CompoundCollection<object> Rows
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the target the method to test with.
        /// </summary>
        public object Target
        {
            get;
            private set;
        }

        /// <summary>
        /// Takes all the data buffered in this event an merges them into a single
        /// Enumerable realized instance.
        /// </summary>
        /// <returns>The data as an realized rows.</returns>
        public CompoundCollection<object> MergeData()
        {
            // Capacity is Count; expanded rows come first and explicit rows after them, and
            // variant numbering follows that order.
            CompoundCollection<object> ret = new CompoundCollection<object>(this.Count);
            if (this.ExpandedData != null)
            {
                this.ExpandedData.ForEach((row) =>
                {
                    ret.Add(row);
                });
            }

            if (this.Rows != null)
            {
                this.Rows.ForEach((row) =>
                {
                    ret.Add(row);
                });
            }

            return ret;
        }
    }
}
