namespace Microsoft.Test.DataDriven.ExternalData
{
    using System.Reflection;
    using Microsoft.Test.DataDriven.Processing;

    /// <summary>
    /// Contains data needed for the external parameters reader during processing.
    /// </summary>
    public class ExternalParametersReaderInfo
    {
        /// <summary>
        /// Initializes an instance of the ExternalParametersReaderInfo class.
        /// </summary>
        /// <param name="args">Information about the method undergoing discovery.</param>
        public ExternalParametersReaderInfo(ProcessorDiscoveryEventArgs args)
        {
            // This constructor serves the discovery phase, so ParameterInfo and PostProcessingArgs
            // stay null.
            this.DiscoveryEventArgs = args;
        }

        /// <summary>
        /// Initializes an instance of the ExternalParametersReaderInfo class.
        /// </summary>
        /// <param name="parameterInfo">The parameter info.</param>
        /// <param name="args">Information about the method undergoing discovery.</param>
        public ExternalParametersReaderInfo(ParameterInfo parameterInfo, FinishedDiscoveryEventArgs args)
        {
            // This constructor serves the post-discovery phase, so DiscoveryEventArgs stays null.
            // Consumers should check which set of arguments is populated.
            this.ParameterInfo = parameterInfo;
            this.PostProcessingArgs = args;
        }

        /// <summary>
        /// Gets the parameter info associated with the value that an external parameters
        /// reader provides to the method.
        /// </summary>
        public ParameterInfo ParameterInfo { get; private set; }

        /// <summary>
        /// Gets the information about the method undergoing discovery.
        /// </summary>
        public ProcessorDiscoveryEventArgs DiscoveryEventArgs { get; private set; }

        /// <summary>
        /// Gets the information about the finished method discovery.
        /// </summary>
        public FinishedDiscoveryEventArgs PostProcessingArgs { get; private set; }

        /// <summary>
        /// Gets or sets the reader that provided the args.
        /// </summary>
        /// <remarks>
        /// This is populated by the ParameterReader when it is
        /// inserted into the collection of external readers during
        /// discovery and post-discovery.  It is a convenience
        /// property to allow retrieving the reader from the
        /// information associated with the parameter during
        /// discovery.
        /// </remarks>
        public ExternalParametersReader Reader { get; set; }

        /// <summary>
        /// Gets or sets the parameter data to attach to the combinatorial
        /// processing during ExpandingCombinatorials.
        /// </summary>
        public ParameterData ParameterData { get; set; }
    }
}
