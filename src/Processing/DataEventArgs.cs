namespace Microsoft.Test.DataDriven.Processing
{
    using System.Collections.Generic;

    /// <summary>
    /// Base class for event arguments that contain data points.
    /// </summary>
    public class DataEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes an instance of the DataEventArgs class.
        /// </summary>
        /// <param name="parameters">The parameters of the event's data.</param>
        /// <param name="rows">The rows of the event's data.</param>
        public DataEventArgs(IList<ParameterData> parameters, CompoundCollection<object> rows)
        {
            // Null inputs are replaced with empty collections, so Parameters and Rows are never
            // null for handlers.
            this.Parameters = parameters ?? new List<ParameterData>();
            this.Rows = rows ?? new CompoundCollection<object>();
        }

        /// <summary>
        /// Gets the parameters for the event's data.
        /// </summary>
        public IList<ParameterData> Parameters { get; private set; }

        /// <summary>
        /// Gets the rows for the event's data.
        /// </summary>
        public CompoundCollection<object> Rows { get; private set; }

        /// <summary>
        /// Adds a collection of parameter data to this event.
        /// </summary>
        /// <param name="parameterData">The collection of parameter data to add.</param>
        public void Add(IEnumerable<ParameterData> parameterData)
        {
            // Every item goes through the single-item Add, so the null and name checks apply to
            // each one. The first invalid item throws after earlier items have already been
            // merged.
            parameterData.ForEach(item => Add(item));
        }

        /// <summary>
        /// Adds a parameter data object to the event.
        /// </summary>
        /// <param name="parameterData">The parameter data to add.</param>
        /// <returns>The merged result of the added parameter data.</returns>
        public virtual ParameterData Add(ParameterData parameterData)
        {
            if (parameterData == null)
            {
                throw new System.ArgumentNullException("parameterData");
            }

            // Merging matches parameters by name, so a parameter without a name could not be
            // merged and is rejected.
            if (string.IsNullOrEmpty(parameterData.Name))
            {
                throw new System.ArgumentException(ErrorMessages.UnnamedParameterData, "parameterData");
            }

            // The returned object is the merged entry in Parameters, which may differ from the
            // argument passed in when a parameter with that name already exists.
            return this.Parameters.MergeParameterData(parameterData);
        }
    }
}
