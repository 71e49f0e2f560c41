namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Microsoft.Test.MaDLybZ;
    using Microsoft.Test.DataDriven.ResultsManagement;
    using Microsoft.VisualStudio.TestTools.Common;

    /// <summary>
    /// A processor that reproduces a test run.
    /// </summary>
    public class ReproductionProcessor : DefaultProcessor
    {
        private int? variant;
        private int seed;
        private int? workItem;

        /// <summary>
        /// Initializes a new instance of the ReproductionProcessor class.
        /// </summary>
        /// <param name="seed">The seed to use to reproduce the run.</param>
        /// <param name="variant">An optional variant to use to reproduce the run.</param>
        /// <param name="dataSeed">The seed used for data.</param>
        /// <param name="workItem">A work item id to associate with the test run.</param>
        public ReproductionProcessor(int seed, int? variant, Seed dataSeed, int? workItem)
            : this(seed, variant, dataSeed, workItem, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ReproductionProcessor class.
        /// </summary>
        /// <param name="seed">The seed to use to reproduce the run.</param>
        /// <param name="variant">An optional variant to use to reproduce the run.</param>
        /// <param name="dataSeed">The seed used for data.</param>
        /// <param name="workItem">A work item id to associate with the test run.</param>
        /// <param name="onlyRepro">A value indicating whether only repro attributes are honored.</param>
        public ReproductionProcessor(int seed, int? variant, Seed dataSeed, int? workItem, bool onlyRepro)
            : base(onlyRepro, dataSeed)
        {
            this.seed = seed;
            this.variant = variant;
            this.workItem = workItem;
        }
        
        /// <summary>
        /// This processor handles the pre-expansion event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">Contextual information about the event.</param>
        /// <returns>Expanded values.</returns>
        protected override object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Always use the seed in repro.
            args.Seed.Reset(this.seed);
            // Resetting before the base call means expansion draws the same data sequence as the
            // run being reproduced.
            return base.OnExpandingCombinatorials(sender, args);
        }

        /// <summary>
        /// Handles the invocation of a variant.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">Contextual information about the event.</param>
        /// <returns>Result of processing.</returns>
        protected override object OnStartingInvocation(object sender, StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            object ret = base.OnStartingInvocation(sender, args);

            // With a variant given, the work item goes onto that variant only, inside
            // SetUpSingleRepro.
            if (this.variant.HasValue)
            {
                this.SetUpSingleRepro(args);
            }
            else if (this.workItem.HasValue)
            {
                args.ExecutionInformation.ForEach((information) =>
                {
                    information.TestResult.WorkItemIds.Add(this.workItem.Value);
                });
            }

            return ret;
        }

        private void SetUpSingleRepro(StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The variant number is one-based; Repro variant 1 maps to index 0.
            int variantIndex = this.variant.Value - 1;

            if (variantIndex < 0)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.ReproductionVariantOutOfRange, variantIndex + 1));
            }
            else if (variantIndex >= args.ExecutionInformation.Count)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.ReproductionVariantTooHigh, this.variant, args.ExecutionInformation.Count));
            }

            // Remove the variant from the current items to run.
            VariantExecutionInformation reproVariant = args.ExecutionInformation[variantIndex];
            // Matched by reference on TestResult so that only the one reproduced result stays.
            IEnumerable<TestResult> toRemove = args.ExecutionInformation.Where(executionInformation => !object.ReferenceEquals(executionInformation.TestResult, reproVariant.TestResult))
                                                                        .Select(executionInformation => executionInformation.TestResult);

            TestResult curResult = TestResultContext.CurrentContext.CurrentResult;
            IEnumerable<TestResult> newResults = curResult.GetInnerResults().Except(toRemove);

            curResult.SetInnerResults(newResults);

            // Also remove the remaining variants so we don't ru them.
            args.ExecutionInformation.Clear();
            args.ExecutionInformation.Add(reproVariant);

            if (this.workItem.HasValue)
            {
                reproVariant.TestResult.WorkItemIds.Add(this.workItem.Value);
            }

            // Advance the variant to the one we want, and make sure we create the seed for that index.
            for (int i = 0; i <= variantIndex; i++)
            {
                this.GenerateVariantSeed();
            }
        }
        
    }
}
