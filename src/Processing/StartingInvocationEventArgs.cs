using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.Test.DataDriven;
using Microsoft.VisualStudio.TestTools.Common;

namespace Microsoft.Test.DataDriven.Processing
{
    /// <summary>
    /// Provides access to event data for the start of an invocation.
    /// </summary>
    public class StartingInvocationEventArgs : GroupInvocationEventArgs
    {
        /// <summary>
        /// Instantiates a new instance of StartingInvocationEventArgs.
        /// </summary>
        /// <param name="target">
        /// The target, if any, to invoke on.
        /// </param>
        /// <param name="method">
        /// The method to invoke.
        /// </param>
        /// <param name="invocationData">
        /// The invocation data to use.
        /// </param>
        /// <param name="results">
        /// The results to update the result data to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="invocationData"/> is null, or 
        /// <paramref name="results"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Count of <paramref name="invocationData"/> does not match <paramref name="results"/>.
        /// </exception>
        public StartingInvocationEventArgs(object target, MethodInfo method, CompoundCollection<object> invocationData, IList<TestResult> results) :
            base(GenerateVariantExecutionInformation(target, method, invocationData, results))
        {
            // The base constructor has already built one VariantExecutionInformation per row, so a
            // new instance always starts not aborted.
            this.Aborted = false;
        }

        /// <summary>
        /// Gets whether the invoke has been aborted.
        /// </summary>
        public bool Aborted { get; private set; }

        /// <summary>
        /// Aborts the variants based on an exception.
        /// </summary>
        /// <param name="outcome">
        /// The outcome to record the outcome as on the results.
        /// </param>
        /// <param name="exception">
        /// The exception to set on the invocation.
        /// </param>
        /// <param name="error">
        /// The error to indicate.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Both <paramref name="error"/> and <paramref name="exception"/> are null.
        /// </exception>
        public void AbortVariants(TestOutcome outcome, Exception exception, string error)
        {
            string errorMessage;

            // An explicit error takes precedence over the exception's message; the exception is
            // still recorded on the results either way.
            if (error == null)
            {
                if (exception == null)
                {
                    // Thrown only when both error and exception are null, so a caller may pass a
                    // null exception as long as it supplies an error.
                    throw new ArgumentNullException("exception");
                }

                errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessages.InvocationAborted, exception.Message);
            }
            else
            {
                errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessages.InvocationAborted, error);
            }

            // SetResult is applied to every variant in the group at once, so one abort marks all
            // of them with the same outcome and message.
            this.ExecutionInformation.SetResult(outcome, exception, errorMessage);
            this.Aborted = true;
        }

        /// <summary>
        /// Runs before the base constructor, so argument checks here fail before any base state
        /// exists.
        /// </summary>
        private static IList<VariantExecutionInformation> GenerateVariantExecutionInformation(
            object target, MethodInfo method, CompoundCollection<object> invocationData, IList<TestResult> results)
        {
            if (invocationData == null)
            {
                throw new ArgumentNullException("invocationData");
            }

            if (results == null)
            {
                throw new ArgumentNullException("results");
            }

            // Rows and results are paired by index; a length mismatch would leave a variant
            // without a result or a result without data.
            if (invocationData.Count != results.Count)
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        ErrorMessages.DataRowAndResultCountsDoNotMatch,
                        invocationData.Count,
                        results.Count));
            }

            var variations = new List<VariantExecutionInformation>(invocationData.Count);

            for (var vIndex = 0; vIndex < invocationData.Count; vIndex++)
            {
                // Row i is paired with result i. Error and exception start null, so each variant
                // begins with an empty error message and a Pending outcome.
                variations.Add(new VariantExecutionInformation(
                    invocationData[vIndex], method, target, null, null, results[vIndex]));
            }

            return variations;
        }
    }
}
