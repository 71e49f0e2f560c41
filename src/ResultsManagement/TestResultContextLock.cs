namespace Microsoft.Test.DataDriven.ResultsManagement
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Lifetime;
    using System.Runtime.Remoting.Messaging;
    using Microsoft.VisualStudio.TestTools.Common;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using TestResult = Microsoft.VisualStudio.TestTools.Common.TestResult;

    /// <summary>
    /// Lock object for the test result context that flows with the logical call context.
    /// </summary>
    internal sealed class TestResultContextLock : MarshalByRefObject, ILogicalThreadAffinative
    {
        /// <summary>
        /// Initializes a new instance of the TestResultContextLock class
        /// </summary>
        public TestResultContextLock()
        {
        }
    }
}
