namespace Microsoft.Test.DataDriven.Processing
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Holds state about the Processor that needs to be passed to State handling
    /// objects upon the completion of method discovery.
    /// </summary>
    public class FinishedDiscoveryEventArgs : DataEventArgs
    {
        /// <summary>
        /// Initializes an instance of the FinishedDiscoveryEventArgs class.
        /// </summary>
        /// <param name="discoveredProcessors">Processors discoveried while the method was being inspected.</param>
        /// <param name="parameters">Parameters discoveried while the method was being inspected.</param>
        /// <param name="rows">Rows discoveried while the method was being inspected.</param>
        /// <param name="target">The object upon which the method resides.</param>
        /// <param name="method">The method that may or may not contain attributes.</param>
        public FinishedDiscoveryEventArgs(IList<ProcessorEventSink> discoveredProcessors, IList<ParameterData> parameters, CompoundCollection<object> rows, object target, MethodInfo method)
            : base(parameters, rows)
        {
            // Unlike parameters and rows, discoveredProcessors is stored as given and may be null.
            this.DiscoveredProcessors = discoveredProcessors;
            this.DeclaredOn = target;
            this.MethodInfo = method;
        }

        /// <summary>
        /// Gets the processors discoveried while the method was being inspected.
        /// </summary>
        public IList<ProcessorEventSink> DiscoveredProcessors { get; private set; }

        /// <summary>
        /// Gets the object upon which the method being inspected during discovery resides.
        /// </summary>
        public object DeclaredOn { get; private set; }

        /// <summary>
        /// Gets the method being inspecetd during discovery.
        /// </summary>
        public MethodInfo MethodInfo { get; private set; }
    }
}
