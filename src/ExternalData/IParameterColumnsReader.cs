using System.Collections.Generic;

namespace Microsoft.Test.DataDriven.ExternalData
{
    /// <summary>
    /// Provides the parameters read from a data source and the column index of each parameter.
    /// </summary>
    public interface IParameterColumnsReader
    {
        /// <summary>
        /// The parameters that were read.
        /// </summary>
        IList<ParameterData> Parameters
        {
            // Each entry here is expected to have a matching key in ColumnIndexes.
            get;
        }

        /// <summary>
        /// The column index of each parameter.
        /// </summary>
        Dictionary<ParameterData, int> ColumnIndexes
        {
            // Keyed by ParameterData, so lookups depend on that type's equality; an entry added to
            // Parameters without an index here has no column.
            get;
        }
    }
}
