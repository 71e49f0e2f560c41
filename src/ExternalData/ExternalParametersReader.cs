namespace Microsoft.Test.DataDriven.ExternalData
{
    /// <summary>
    /// Base class for reading parameters from external data.
    /// </summary>
    public abstract class ExternalParametersReader
    {   
        /// <summary>
        /// Shared by every reader instance because it is static, so cleanup state spans all readers
        /// in the process.
        /// </summary>
        private static ExternalParametersTracker tracker = new ExternalParametersTracker();

        /// <summary>
        /// Gets the tracker used by the reader to clean up any temporary storage it may have used.
        /// </summary>
        /// <value>
        /// The tracker used by the reader to clean up temporary storage.
        /// </value>
        public static ExternalParametersTracker Tracker
        {
            get
            {
                return ExternalParametersReader.tracker;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not parameters should be expanded combinatorially or according to equivalence class theory.
        /// </summary>
        /// <value>
        /// <code>true</code> if parameters should be expanded combinatorially; <code>false</code> otherwise.
        /// </value>
        public bool ExpandCombinatorials
        {
            get;
            set;
        }

        /// <summary>
        /// Adds the reader's parameters to the method's parameter list before expansion.
        /// </summary>
        public abstract void AddParameters(Processing.PreExpansionEventArgs args);

        /// <summary>
        /// Adds whole rows as combined value tuples, used when values are not expanded per
        /// parameter.
        /// </summary>
        public abstract void AddRows(Processing.PreExpansionEventArgs args);

        /// <summary>
        /// Returns how many values the given parameter may expand to, before duplicates are
        /// removed.
        /// </summary>
        public abstract long CalculateExpandedValueCount(ParameterData parameterData);

        public abstract ExpandedValueCollection ExpandValues(ParameterData parameterData);
    }
}
