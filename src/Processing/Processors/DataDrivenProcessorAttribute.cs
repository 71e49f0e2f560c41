namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using Microsoft.Test.DataDriven;
    using Microsoft.Test.Validation;

    /// <summary>
    /// Denotes that the method is a processor generation method.  Method
    /// is ensured to be: public, a valid subscriber to the ProcessorDiscoveryEvent,
    /// and has an instance ProcessorEventSink as its first argument where the second
    /// argument type is a ProcessorDiscoveryEventArgs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class DataDrivenProcessorAttribute : Attribute
    {
    }
}
