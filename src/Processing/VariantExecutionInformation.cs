using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestResult = Microsoft.VisualStudio.TestTools.Common.TestResult;
using Microsoft.Test.MaDLybZ;
using System.Diagnostics;

namespace Microsoft.Test.DataDriven.Processing
{
    /// <summary>
    /// Represents the state of a single variation in a data driven test.
    /// </summary>
    public class VariantExecutionInformation
    {
        /// <summary>
        /// Held in a field because the Exception setter also rewrites the result's error text and
        /// outcome, which the constructor must not do.
        /// </summary>
        private Exception exception;

        /// <summary>
        /// Instantiates a new instance of VariantExecutionInformation.
        /// </summary>
        /// <param name="variationData">
        /// The data of this variant.
        /// </param>
        /// <param name="methodInfo">
        /// The MethodInfo of the method being invoked.
        /// </param>
        /// <param name="target">
        /// The target of the method invocation. Can be null.
        /// </param>
        /// <param name="result">
        /// The result for the variation.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="variationData"/> is null.
        /// </exception>
        public VariantExecutionInformation(
            IList<object> variationData,
            MethodInfo methodInfo,
            object target,
            TestResult result) : this(variationData, methodInfo, target, null, null, result)
        {
        }

        /// <summary>
        /// Instantiates a new instance of VariantExecutionInformation.
        /// </summary>
        /// <param name="variationData">
        /// The data of this variant.
        /// </param>
        /// <param name="methodInfo">
        /// The MethodInfo of the method being invoked.
        /// </param>
        /// <param name="target">
        /// The target of the method invocation. Can be null.
        /// </param>
        /// <param name="error">
        /// The error for this variant.
        /// </param>
        /// <param name="exception">
        /// The exception that was thrown while processing this variant.
        /// </param>
        /// <param name="result">
        /// The result for the variation.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="variationData"/> is null.
        /// </exception>
        public VariantExecutionInformation(
            IList<object> variationData,
            MethodInfo methodInfo,
            object target,
            string error,
            Exception exception,
            TestResult result)
        {
            if (variationData == null)
            {
                throw new ArgumentNullException("variationData");
            }

            // TestResult must be assigned first: the Error setter and DetermineOutcome below both
            // dereference it. A null result makes this constructor throw NullReferenceException.
            this.TestResult = result;
            this.VariationData = variationData;
            this.MethodInfo = methodInfo;
            this.Target = target;
            this.Error = error;
            // Assigned to the field directly, so a constructor exception does not overwrite Error
            // with its message; DetermineOutcome still sees it.
            this.exception = exception;

            // Proposes Pending. With a non-null exception on a Pending result, the outcome becomes
            // Failed, or Inconclusive for AssertInconclusiveException.
            this.DetermineOutcome(TestOutcome.Pending);
        }

        /// <summary>
        /// Gets or sets the error for this variant.
        /// </summary>
        public string Error
        {
            get
            {
                return this.TestResult.ErrorMessage;
            }

            set
            {
                // Null is stored as an empty string, so the getter never returns null after this
                // setter runs.
                this.TestResult.ErrorMessage = value ?? String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the exception that was thrown while processing this variant.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return this.exception;
            }

            set
            {
                // Setting the exception replaces both the error message and the stack trace,
                // overwriting any message set through Error.
                this.exception = value;
                if (value != null)
                {
                    this.TestResult.ErrorMessage = value.Message;
                    this.TestResult.ErrorStackTrace = value.StackTrace;
                }
                else
                {
                    // Clearing the exception sets ErrorMessage to null, unlike the Error setter,
                    // which stores an empty string.
                    this.TestResult.ErrorMessage = null;
                    this.TestResult.ErrorStackTrace = null;
                }

                // Clearing the exception does not roll back a Failed or Inconclusive outcome,
                // because DetermineOutcome only changes a Pending result when no exception is set.
                this.DetermineOutcome(TestOutcome.Pending);
            }
        }

        /// <summary>
        /// Gets or sets the MethodInfo representing the method invoked.
        /// </summary>
        public MethodInfo MethodInfo { get; set; }

        /// <summary>
        /// Gets or sets the result of this variant.
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Gets or sets the seed that was used to initialize this variant.
        /// </summary>
        public Seed Seed { get; set; }

        /// <summary>
        /// Gets or sets the target the method was invoked on.
        /// </summary>
        public object Target { get; set; }
        
        /// <summary>
        /// Gets or sets the test result data.
        /// </summary>
        public TestResult TestResult { get; set; }

        /// <summary>
        /// Gets the list representing the data for this variant.
        /// </summary>
        public IList<object> VariationData { get; private set; }

        /// <summary>
        /// Determines the new outcome based on a proposed outcome.
        /// </summary>
        /// <param name="toOutcome">
        /// The proposed outcome.
        /// </param>
        public void DetermineOutcome(TestOutcome toOutcome)
        {
            // Rules: a Pending outcome takes the proposal, or an exception-derived outcome even
            // when Pending is proposed; a non-Pending outcome changes only if an exception is set
            // and the outcome is not already Failed. Failed is therefore final.
            if (this.TestResult.Outcome != toOutcome ||
                (this.TestResult.Outcome == TestOutcome.Pending && Exception != null))
            {
                // don't actually overwrite a failed outcome with a passed one.
                if (TestResult.Outcome == TestOutcome.Pending ||
                    Exception != null && TestResult.Outcome != TestOutcome.Failed)
                {
                    if (Exception != null)
                    {
                        // An inconclusive assertion maps to Inconclusive, so an Inconclusive
                        // outcome can later become Failed but never the reverse.
                        this.TestResult.Outcome = Exception is AssertInconclusiveException ?
                            TestOutcome.Inconclusive :
                            TestOutcome.Failed;
                    }
                    else
                    {
                        this.TestResult.Outcome = toOutcome;
                    }
                }
            }
        }
    }
}
