/*
 * Base class for processors that run test method variants and pass each processor event on to the
 * test objects involved. Every event override checks its arguments and then, inside a using block,
 * subscribes the event's targets to a short-lived TargetEventing. It fires the same event to them
 * and unsubscribes them when the block disposes it. Expanding, starting, invoking and exception
 * events call the base handler first and return its result. Expanded, invoked and finished events
 * notify the targets first and call the base handler last. Variants run through an
 * InvocationEngine that receives ProcessVariant and GenerateVariantSeed as callbacks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.Common;

namespace Microsoft.Test.DataDriven.Processing.Processors
{
    public abstract class Processor : ProcessorEventSink
    {
        /// <summary>
        /// Event source used for a single notification. Construction subscribes each target that is
        /// a ProcessorEventSink. The TargetFire methods expose the protected Fire methods of
        /// ProcessorEvents, and Dispose removes each subscription.
        /// </summary>
        private sealed class TargetEventing : ProcessorEvents, IDisposable
        {
            private System.Collections.Generic.IEnumerable<ProcessorEventSink> targets;

            public TargetEventing(System.Collections.Generic.IEnumerable<object> targets)
            {
                if (targets == null)
                {
                    throw new System.ArgumentNullException("targets");
                }

                // Targets that are not sinks, including a null target, are filtered out. The query
                // is deferred, so Dispose runs the same filter over the source again.
                this.targets = (from target in targets
                                where (target is ProcessorEventSink)
                                select target).Cast<ProcessorEventSink>();

                foreach (ProcessorEventSink target in this.targets)
                {
                    target.SinkEvents(this);
                }
            }

            /// <summary>
            /// Wraps a single target in a one-element array so it goes through the same filtering.
            /// </summary>
            public TargetEventing(object target) : this(new object[] { target })
            {
            }

            public void Dispose()
            {
                foreach (ProcessorEventSink target in this.targets)
                {
                    target.RemoveSink();
                }
            }

            public ProcessorEventExceptionDetail TargetFireExpandingCombinatorials(PreExpansionEventArgs args)
            {
                return this.FireExpandingCombinatorials(args);
            }

            public ProcessorEventExceptionDetail TargetFireExpandedCombinatorials(PostExpansionEventArgs args)
            {
                return this.FireExpandedCombinatorials(args);
            }

            public ProcessorEventExceptionDetail TargetFireStartingInvocation(StartingInvocationEventArgs args)
            {
                return this.FireStartingInvocation(args);
            }

            public ProcessorEventExceptionDetail TargetFireInvokingVariant(InvocationEventArgs args)
            {
                return this.FireInvokingVariant(args);
            }

            public ProcessorEventExceptionDetail TargetFireInvokedVariant(InvocationEventArgs args)
            {
                return this.FireInvokedVariant(args);
            }

            public ProcessorEventExceptionDetail TargetFireVariantExceptionOccurred(InvocationExceptionEventArgs args)
            {
                return this.FireVariantExceptionOccurred(args);
            }

            public ProcessorEventExceptionDetail TargetFireFinishedInvocation(FinishedInvocationEventArgs args)
            {
                return this.FireFinishedInvocation(args);
            }
        }

        /// <summary>
        /// Subclasses implement how one variant is executed. Exceptions they throw are handled by
        /// the private overload at the end of the class.
        /// </summary>
        protected abstract void InvokeVariant(VariantExecutionInformation executionInformation);

        /// <summary>
        /// Every processor needs a parent seed, because all variant seeds are drawn from it.
        /// </summary>
        protected Processor(bool replacesDefault, Seed parentSeed)
        {
            if (parentSeed == null)
            {
                throw new System.ArgumentNullException("parentSeed");
            }
            ReplacesDefault = replacesDefault;
            this.ParentSeed = parentSeed;
        }

        public bool ReplacesDefault { get; protected set; }

        public virtual InvocationEngine CreateInvocationEngine(ProcessorEvents events, StartingInvocationEventArgs args)
        {
            // The engine calls ProcessVariant to run a variant and GenerateVariantSeed to give it
            // a seed. Overriding GenerateVariantSeed therefore changes the seeds the engine uses.
            return new InvocationEngine(this.ProcessVariant, this.GenerateVariantSeed, events, args);
        }

        public virtual Microsoft.VisualStudio.TestTools.Common.TestResult GenerateVariantResult(Microsoft.VisualStudio.TestTools.Common.TestResult parent)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }

            // Each variant's result is created as an inner result of the parent result.
            return parent.AddInnerResult();
        }

        public virtual Seed GenerateVariantSeed()
        {
            Seed variantSeed = null;
            // The lock makes draws from the shared parent seed happen one at a time, so concurrent
            // callers each get a seed built from a separate Next value.
            lock (this.ParentSeed)
            {
                variantSeed = new Seed(this.ParentSeed.Next());
            }
            return variantSeed;
        }

        public void ProcessVariant(InvocationEventArgs preArgs)
        {
            // This resolves to the private overload that takes InvocationEventArgs, which wraps
            // the abstract method with exception handling. Its returned outcome is discarded here.
            this.InvokeVariant(preArgs);                
        }

        protected Seed ParentSeed
        {
            get;
            private set;
        }

        protected override object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            // The base handler runs before the targets, and its result is what gets returned.
            // Whatever the targets' handlers return is not used.
            object argsFromTargets = base.OnExpandingCombinatorials(sender, args);

            using (var targetSink = new Processor.TargetEventing(args.Target))
            {
                targetSink.TargetFireExpandingCombinatorials(args);
            }
            
            return argsFromTargets;
        }

        protected override void OnExpandedCombinatorials(object sender, PostExpansionEventArgs args, object fromExpandingCombinatorials)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            
            using (var targetSink = new Processor.TargetEventing(args.Target))
            {
                targetSink.TargetFireExpandedCombinatorials(args);
            }

            // Targets hear about the finished expansion before the base handler runs.
            base.OnExpandedCombinatorials(sender, args, fromExpandingCombinatorials);
        }

        protected override object OnStartingInvocation(object sender, StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            object argumentsFromTargets = base.OnStartingInvocation(sender, args);

            System.Collections.Generic.IEnumerable<object> uniqueTargets = from executionInformation in args.ExecutionInformation
                                                                           select executionInformation.Target;
            // Several variants can share one target object, so duplicates are removed and each
            // instance is notified once for this invocation.
            uniqueTargets = uniqueTargets.Distinct();

            using (var targetSink = new Processor.TargetEventing(uniqueTargets))
            {
                targetSink.TargetFireStartingInvocation(args);
            }

            return argumentsFromTargets;
        }

        protected override object OnInvokingVariant(object sender, InvocationEventArgs args, object fromStartingInvocation)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            object argsFromTargets = base.OnInvokingVariant(sender, args, fromStartingInvocation);

            using (var targetSink = new Processor.TargetEventing(args.Target))
            {
                targetSink.TargetFireInvokingVariant(args);
            }

            return argsFromTargets;
        }

        protected override void OnInvokedVariant(object sender, InvocationEventArgs args, object fromInvokingVariant, object fromVariantException, object fromStartingInvocation)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            
            using (var targetSink = new Processor.TargetEventing(args.Target))
            {
                targetSink.TargetFireInvokedVariant(args);
            }

            base.OnInvokedVariant(sender, args, fromInvokingVariant, fromVariantException, fromStartingInvocation);
        }

        protected override object OnVariantException(object sender, InvocationExceptionEventArgs args, object fromInvokingVariant, object fromStartingInvocation)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            object argsFromTargets = base.OnVariantException(sender, args, fromInvokingVariant, fromStartingInvocation);

            // Exception args carry the target inside their execution information, so the target is
            // read from there.
            using (var targetSink = new Processor.TargetEventing(args.VariantExecutionInformation.Target))
            {
                targetSink.TargetFireVariantExceptionOccurred(args);
            }

            return argsFromTargets;
        }

        protected override void OnFinishedInvocation(object sender, FinishedInvocationEventArgs args, object fromStartingInvocation)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            System.Collections.Generic.IEnumerable<object> uniqueTargets = from executionInformation in args.ExecutionInformation
                                                                           select executionInformation.Target;
            // Uses the same de-duplication as the start of the invocation, so each target gets one
            // finished notification from this call.
            uniqueTargets = uniqueTargets.Distinct();

            using (var targetSink = new Processor.TargetEventing(uniqueTargets))
            {
                targetSink.TargetFireFinishedInvocation(args);
            }

            base.OnFinishedInvocation(sender, args, fromStartingInvocation);
        }

        private TestOutcome InvokeVariant(InvocationEventArgs preArgs)
        {
            if (preArgs == null)
            {
                throw new ArgumentNullException("preArgs");
            }
            
            try
            {
                // A TargetInvocationException, as raised by reflection calls, is unwrapped, and
                // its inner exception is recorded. Exception types not caught here propagate to
                // the caller.
                this.InvokeVariant(preArgs.VariantExecutionInformation);
            }
            catch (TargetInvocationException ex)
            {
                preArgs.VariantExecutionInformation.Exception = ex.InnerException;
            }
            catch (TargetParameterCountException ex)
            {
                preArgs.VariantExecutionInformation.Exception = ex;
                // Records a message built from the number of variation values and the method's
                // parameter count, for example 2 values against 3 parameters.
                preArgs.VariantExecutionInformation.Error = string.Format(CultureInfo.InvariantCulture, ErrorMessages.ParameterCountIncorrect, preArgs.VariantExecutionInformation.VariationData.Count, preArgs.MethodInfo.GetParameters().Length);
            }

            // Runs after either catch or a clean run, passing Passed. The outcome is then read
            // back from the test result.
            preArgs.VariantExecutionInformation.DetermineOutcome(TestOutcome.Passed);

            return preArgs.VariantExecutionInformation.TestResult.Outcome;
        }
    }
}
