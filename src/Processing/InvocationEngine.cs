namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using Microsoft.Test.MaDLybZ;
    using Microsoft.Test.DataDriven.ResultsManagement;
    using Microsoft.VisualStudio.TestTools.Common;

    /// <summary>
    /// An event source for the FinishedInvocation event.
    /// </summary>
    public class FinishedInvocationEventArgs : GroupInvocationEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FinishedInvocationEventArgs class.
        /// </summary>
        /// <param name="startingInvocation">The start event that preceeded this event.</param>
        public FinishedInvocationEventArgs(StartingInvocationEventArgs startingInvocation)
            : base(startingInvocation != null ? startingInvocation.ExecutionInformation : null)
        {
        }
    }

    /// <summary>
    /// Invokes the variants of a test.
    /// </summary>
    public class InvocationEngine
    {
        private ProcessorEvents events;

        private StartingInvocationEventArgs startingArgs;

        /// <summary>
        /// Initializes a new instance of the InvocationEngine class.
        /// </summary>
        /// <param name="processorInvoker">A method that will be used to invoke a variant.</param>
        /// <param name="seedGenerator">A method that can generate a seed to use for a variant.</param>
        /// <param name="events">A set of events that will be called to drive the invoke process.</param>
        /// <param name="args">Contains information on a single variant.</param>
        public InvocationEngine(VariationInvoker processorInvoker, SeedGenerator seedGenerator, ProcessorEvents events, StartingInvocationEventArgs args)
        {
            if (processorInvoker == null)
            {
                throw new ArgumentNullException("processorInvoker");
            }

            if (seedGenerator == null)
            {
                throw new ArgumentNullException("seedGenerator");
            }

            if (events == null)
            {
                throw new ArgumentNullException("events");
            }

            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // A subclass may replace these delegates through the protected setters; TryInvoke
            // still checks the invoker for null.
            this.VariationInvoker = processorInvoker;
            this.events = events;
            this.startingArgs = args;
            this.SeedGenerator = seedGenerator;
        }

        /// <summary>
        /// Gets the invoker for the processor.
        /// </summary>
        public VariationInvoker VariationInvoker
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the seed generator for the processor.
        /// </summary>
        public SeedGenerator SeedGenerator
        {
            get;
            protected set;
        }

        /// <summary>
        /// Invokes a set of variants.
        /// </summary>
        /// <returns>The invocation context.</returns>
        public FinishedInvocationEventArgs InvokeVariants()
        {
            // The finished event is created first so every variant result is written into its
            // shared list.
            FinishedInvocationEventArgs finishedArgs = new FinishedInvocationEventArgs(this.startingArgs);
            this.InvokeVariants(finishedArgs);
            return finishedArgs;
        }

        /// <summary>
        /// Sends about to invoke event.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        /// <returns>Can continue.</returns>
        protected bool FireInvokingVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // A handler may set the outcome; any outcome other than Pending stops the variant from
            // being invoked.
            this.events.InvocationEngineInvokingVariant(args);

            return args.VariantExecutionInformation.TestResult.Outcome == TestOutcome.Pending;
        }

        /// <summary>
        /// Sends after variant is invoked event.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        protected void FireInvokedVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            this.events.InvocationEngineInvokedVariant(args);
        }

        /// <summary>
        /// Occurs if variant throws an exception.
        /// </summary>
        /// <param name="args">Event arguments. Set Exception to handle the exception.</param>
        /// <returns>True to continue processing variants, false otherwise.</returns>
        protected bool FireVariantInvocationException(InvocationExceptionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Handlers decide whether later variants run; Continue is read only after every
            // handler has returned.
            this.events.InvocationEngineHandledException(args);
            return args.Continue;
        }

        /// <summary>
        /// Invokes a single variant.
        /// </summary>
        /// <param name="executionInformation">Information and context on the variant to invoke.</param>
        /// <param name="variantIndex">The index of the variant.</param>
        /// <returns>True to continue invoking variants, false otherwise.</returns>
        protected virtual bool InvokeVariant(VariantExecutionInformation executionInformation, int variantIndex)
        {
            bool continueInvoking = true;

            if (executionInformation == null)
            {
                throw new ArgumentNullException("executionInformation");
            }

            // Only Pending variants run; ones already decided, for example by an earlier abort,
            // are left as they are.
            if (executionInformation.TestResult.Outcome == TestOutcome.Pending)
            {
                // About to invoke a variant
                var args = new InvocationEventArgs(executionInformation, variantIndex);

                // Regenerate the seed for the variant.
                args.VariantExecutionInformation.Seed = this.SeedGenerator();

                // Get the target instance the method is to be invoked on and the method to invoke
                TestResultContext.CurrentContext.PushResult(executionInformation.TestResult);

                try
                {
                    // The result is pushed before the event so handlers and the variant report into
                    // this variant's result.
                    bool variantInvoking = this.FireInvokingVariant(args);

                    // Handlers may pick the method and target, so those values are copied back after
                    // the event.
                    executionInformation.MethodInfo = args.MethodInfo;
                    executionInformation.Target = args.Target;

                    if (variantInvoking)
                    {
                        continueInvoking = this.InvokeVariant(args);
                    }

                    // The invoked event fires even when invocation was skipped, which keeps push and
                    // pop balanced.
                    this.FireInvokedVariant(args);
                }
                finally
                {
                    // The result is popped even when a handler or the invoker throws.
                    TestResultContext.CurrentContext.PopResult();
                }
            }

            return continueInvoking;
        }

        /// <summary>
        /// Invokes a specific variant.
        /// </summary>
        /// <param name="args">Contains the instance and method to be invoked through reflection.</param>
        /// <returns>Can continue.</returns>
        protected virtual bool InvokeVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The seed and index are traced before invoking, so they are logged even if the
            // variant throws.
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Variant seed value is {0}. Use [Repro({0}, {1})] to reproduce this variant.", args.VariantExecutionInformation.Seed.Value, args.VariantIndex));

            return this.TryInvoke(args);
        }

        /// <summary>
        /// Invokes a set of variants.
        /// </summary>
        /// <param name="args">Contains the instance and methods to be invoked through reflection.</param>
        protected virtual void InvokeVariants(FinishedInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            int variantIndex = 0;
            bool keepInvoking = true;
            // Variants after a stop are still visited so that each Pending one gets an error
            // outcome and no result is left undecided.
            foreach (VariantExecutionInformation executionInformation in args.ExecutionInformation)
            {
                if (keepInvoking)
                {
                    // The index counts only variants that were invoked; once invoking stops, later
                    // ones get no index.
                    keepInvoking = this.InvokeVariant(executionInformation, variantIndex++);
                }
                else if (executionInformation.TestResult.Outcome == TestOutcome.Pending)
                {
                    // Abort the remainder of the variants (if a variant occurs after a failed variant, don't run it.
                    executionInformation.TestResult.Outcome = TestOutcome.Error;
                    executionInformation.TestResult.ErrorMessage = ErrorMessages.PreviousFailureCausedVariantToBeAborted;
                }
            }
        }

        /// <summary>
        /// Attempts to invoke a single variant.
        /// </summary>
        /// <param name="args">Contains execution information for the given variant.</param>
        /// <returns>True if should continue invoking variants, false otherwise.</returns>
        protected bool TryInvoke(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            bool continueInvoking = true;

            if (this.VariationInvoker == null)
            {
                // The constructor rejects a null invoker; this covers one cleared later through
                // the protected setter.
                throw new CombinatorialProcessingException();
            }
            
            try
            {
                this.VariationInvoker(args);
            }
            catch (TargetInvocationException te)
            {
                // The variant's own exception is kept as its result; the reflection wrapper is
                // dropped.
                args.VariantExecutionInformation.Exception = te.InnerException;
            }
#pragma warning disable 168
            catch (Exception ex)
#pragma warning restore 168
            {
                // Only if an internal exception happens, should an actual exception be thrown here.
                // This exception will cause a failure of the framework abilities, so we can't let it go,
                // but we may still want to stop invoking variants right here.
                throw;
            }

            // Handlers run only for variant failures, and their answer decides whether later
            // variants continue.
            if (args.VariantExecutionInformation.Exception != null)
            {
                continueInvoking = this.FireVariantInvocationException(new InvocationExceptionEventArgs(args.VariantExecutionInformation, args.VariantIndex));
            }

            // DetermineOutcome gets Passed as its argument; whether a recorded exception changes
            // that depends on DetermineOutcome.
            args.VariantExecutionInformation.DetermineOutcome(TestOutcome.Passed);
            return continueInvoking;
        }
    }
}
