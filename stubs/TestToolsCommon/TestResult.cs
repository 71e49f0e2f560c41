// Stand-in for the old Visual Studio test result model, Microsoft.VisualStudio.TestTools.Common,
// which today's MSTest lacks and no registry serves: a result with an outcome, timing, captured
// output and the data row it ran, for the test element it belongs to.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.TestTools.Common
{
    /// <summary>The outcome of a test or of one of its variants.</summary>
    public enum TestOutcome
    {
        /// <summary>Ran and failed.</summary>
        Failed,

        /// <summary>Ran without a decision.</summary>
        Inconclusive,

        /// <summary>Ran and passed.</summary>
        Passed,

        /// <summary>Could not run or complete.</summary>
        Error,

        /// <summary>Not run yet.</summary>
        Pending,
    }

    /// <summary>Identifies a kind of test.</summary>
    public sealed class TestType
    {
        /// <summary>Initializes the type with its id.</summary>
        public TestType(Guid id)
        {
        }
    }

    /// <summary>Identifies a test.</summary>
    public sealed class TestId
    {
        /// <summary>Initializes the id.</summary>
        public TestId(Guid id)
        {
        }
    }

    /// <summary>Identifies one execution of a test.</summary>
    public sealed class TestExecId
    {
        /// <summary>Initializes the id.</summary>
        public TestExecId(Guid id)
        {
        }
    }

    /// <summary>Identifies a result within a run.</summary>
    public sealed class TestResultId
    {
        /// <summary>Initializes the id from the run, this execution, its parent execution and the test.</summary>
        public TestResultId(Guid runId, TestExecId executionId, TestExecId parentExecutionId, TestId testId)
        {
            RunId = runId;
        }

        /// <summary>Gets the run the result belongs to.</summary>
        public Guid RunId { get; private set; }
    }

    /// <summary>A test as the result model knows it.</summary>
    public abstract class TestElement : ICloneable
    {
        /// <summary>Initializes the element with new ids.</summary>
        protected TestElement()
        {
            Id = new TestId(Guid.NewGuid());
            ExecutionId = new TestExecId(Guid.NewGuid());
        }

        /// <summary>Gets the adapter that runs the test.</summary>
        public abstract string Adapter { get; }

        /// <summary>Gets a value indicating whether results of the test can be aggregated.</summary>
        public abstract bool CanBeAggregated { get; }

        /// <summary>Gets the controller plug-in of the test.</summary>
        public abstract string ControllerPlugin { get; }

        /// <summary>Gets or sets a value indicating whether the element is read-only.</summary>
        public abstract bool ReadOnly { get; set; }

        /// <summary>Gets the kind of test.</summary>
        public abstract TestType TestType { get; }

        /// <summary>Gets the id of the test.</summary>
        public TestId Id { get; private set; }

        /// <summary>Gets the id of this execution of the test.</summary>
        public TestExecId ExecutionId { get; private set; }

        /// <summary>Copies the element.</summary>
        public abstract object Clone();
    }

    /// <summary>The result of running a test, or one variant of it.</summary>
    public class TestResult
    {
        /// <summary>The data row the result ran, read and written by name through reflection.</summary>
        protected string m_dataRowInfo;

        /// <summary>Initializes a result of <paramref name="test"/> in run <paramref name="runId"/>,
        /// computed on <paramref name="computerName"/>.</summary>
        public TestResult(string computerName, Guid runId, TestElement test)
        {
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }

            Test = test;
            Id = new TestResultId(runId, new TestExecId(Guid.NewGuid()), test.ExecutionId, test.Id);
            Outcome = TestOutcome.Pending;
            WorkItemIds = new List<int>();
        }

        /// <summary>Gets the test the result belongs to.</summary>
        public TestElement Test { get; private set; }

        /// <summary>Gets the id of the result.</summary>
        public TestResultId Id { get; private set; }

        /// <summary>Gets or sets the name shown for the result.</summary>
        public string TestName { get; set; }

        /// <summary>Gets or sets the outcome.</summary>
        public TestOutcome Outcome { get; set; }

        /// <summary>Gets or sets the error message.</summary>
        public string ErrorMessage { get; set; }

        /// <summary>Gets or sets the stack trace of the error.</summary>
        public string ErrorStackTrace { get; set; }

        /// <summary>Gets or sets the start time.</summary>
        public DateTime StartTime { get; set; }

        /// <summary>Gets or sets the end time.</summary>
        public DateTime EndTime { get; set; }

        /// <summary>Gets or sets the duration.</summary>
        public TimeSpan Duration { get; set; }

        /// <summary>Gets or sets the captured standard output.</summary>
        public string StdOut { get; set; }

        /// <summary>Gets or sets the captured standard error.</summary>
        public string StdErr { get; set; }

        /// <summary>Gets or sets the captured debug trace.</summary>
        public string DebugTrace { get; set; }

        /// <summary>Gets the work items associated with the result.</summary>
        public ICollection<int> WorkItemIds { get; private set; }
    }
}
