namespace Microsoft.Test.DataDriven.ExternalData
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Represents a collection of external parameters readers.
    /// </summary>
    public class ExternalParametersReaderCollection : List<ExternalParametersReader>
    {
        /// <summary>
        /// Initializes an instance of the ExternalParametersReaderCollection class.
        /// </summary>
        public ExternalParametersReaderCollection()
        {
        }
    }

    /// <summary>
    /// Represents a context to hold external parameters readers per-invocation.
    /// </summary>
    public class ExternalParametersTracker
    {
        /// <summary>
        /// Initializes an instance of the ExternalParametersTracker class.
        /// </summary>
        public ExternalParametersTracker()
        {
            // Readers are keyed by MethodInfo, so each test method has its own reader collection.
            // Each tracker instance holds a separate map.
            MethodReaders = new Dictionary<MethodInfo, ExternalParametersReaderCollection>();
        }

        /// <summary>
        /// Gets the set of known method readers along with the info they provide the methodInfo.
        /// </summary>
        public Dictionary<MethodInfo, ExternalParametersReaderCollection> MethodReaders { get; private set; }
    }
}
