using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.ResultsManagement;

namespace Microsoft.Test.DataDriven.Processing
{
    /// <summary>
    /// A delegate method that can be used to invoke a variation of a particular dataDriven test.
    /// </summary>
    /// <param name="args"></param>
    public delegate void VariationInvoker(InvocationEventArgs args);
}
