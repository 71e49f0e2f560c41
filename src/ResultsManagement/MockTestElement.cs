namespace Microsoft.Test.DataDriven.ResultsManagement
{
    using System;
    using Microsoft.VisualStudio.TestTools.Common;

    /// <summary>
    /// Mock predecessor of TestElement.
    /// </summary>
    internal class MockTestElement : TestElement
    {
        /// <summary>
        /// Initializes an instance of the MockTestElement class.
        /// </summary>
        public MockTestElement()
        {
            // The element is made writable at construction so results can be built on it.
            this.ReadOnly = false;
        }

        public override string Adapter
        {
            get
            {
                return "MadMan mock TestElement";
            }
        }

        public override bool CanBeAggregated
        {
            get
            {
                return true;
            }
        }

        public override object Clone()
        {
            return new MockTestElement();
        }

        public override string ControllerPlugin
        {
            get
            {
                return "No plugin for you.";
            }
        }

        public override bool ReadOnly { get; set; }

        public override TestType TestType
        {
            get
            {
                // A new TestType with a new GUID is created on every read, so two reads never
                // compare equal.
                return new TestType(Guid.NewGuid());
            }
        }
    }

    /// <summary>
    /// Mock TestResult for debugging purposes that packs actual results in its inner results.
    /// </summary>
    internal class MockTestResult : TestResult
    {
        /// <summary>
        /// Inner results of the mock result.
        /// </summary>
        private Microsoft.VisualStudio.TestTools.Common.TestResult[] m_innerResults;

        /// <summary>
        /// Initializes an instance of the MockTestResult class.
        /// </summary>
        public MockTestResult() : base("Bogus", Guid.NewGuid(), new MockTestElement())
        {
            // Inner results start out null, so NotNull stays false until inner results are
            // assigned.
            this.m_innerResults = null;
        }

        /// <summary>
        /// Gets a value indicating whether there is a non-zero result for this mock.
        /// This convenience is used to indicate whether or not results have been gathered.
        /// </summary>
        public bool NotNull
        {
            get
            {
                return this.m_innerResults != null;
            }
        }
    }
}
