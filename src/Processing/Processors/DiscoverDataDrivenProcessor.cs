using System;
using Microsoft.Test.Validation;
using Microsoft.Test.Extensions;
using Microsoft.VisualStudio.TestTools.Common;

namespace Microsoft.Test.DataDriven.Processing.Processors
{
    /// <summary>
    /// Provides a delegate method that is called when an underlying processor is asked to initialize data driving
    /// for a particular test method.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    internal delegate void DiscoverDataDrivenProcessor(Object sender, ProcessorDiscoveryEventArgs args);
}
