namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Encapsulates processor events
    /// </summary>
    public abstract class ProcessorEventSink 
    {
        /// <summary>
        /// Holds an object representing where the processor came from... i.e. the processor actually raising the events
        /// </summary>
        private ProcessorEvents processorToSink;

        /// <summary>
        /// Dictionary to hold variant hints (context of variant execution)
        /// </summary>
        private Dictionary<VariantExecutionInformation, VariantHints> variantHints;

        /// <summary>
        /// Hint to pass to Variant based call hierarchy... the context of what happened in starting the invocation
        /// </summary>
        private object fromOnStartingInvocation;

        /// <summary>
        /// Hint of what happened in the expanding combinations raised by the processor
        /// </summary>
        private object fromOnExpandingCombinatorials;

        /// <summary>
        /// Lock object for the sink
        /// </summary>
        private object sinkLock;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessorEventSink"/> class.
        /// </summary>
        protected ProcessorEventSink()
        {
            this.variantHints = new Dictionary<VariantExecutionInformation, VariantHints>();
            this.sinkLock = new object();
        }

        /// <summary>
        /// Handles an occurence of any exception that occurs in handling processor events.  Use this
        /// to handle "lost" exceptions that can't be reported by the runtime environment (i.e. 
        /// if your event sink crashes, the trace log will contain the info, otherwise you'll get nothing).
        /// </summary>
        /// <param name="details">Exception details</param>
        public virtual void ProcessorEventOccurred(ProcessorEventExceptionDetail details)
        {
        }

        /// <summary>
        /// Sinks onto events raised from a processor
        /// </summary>
        /// <param name="eventSource">A Processor instance raising events</param>
        public void SinkEvents(ProcessorEvents eventSource)
        {
            if (eventSource == null)
            {
                throw new ArgumentNullException("eventSource");
            }

            // The lock only guards subscription and removal; the handlers themselves run unlocked.
            lock (this.sinkLock)
            {
                // Only the latest source is remembered, so the handlers are first taken off any
                // earlier source that RemoveSink could no longer reach.
                this.RemoveSink();
                this.processorToSink = eventSource;
                eventSource.ExpandingCombinatorials += this.SinkOnExpandingCombinatorials;
                eventSource.ExpandedCombinatorials += this.SinkOnExpandedCombinatorials;
                eventSource.StartingInvocation += this.SinkOnStartingInvocation;
                eventSource.InvokingVariant += this.SinkOnInvokingVariant;
                eventSource.InvokedVariant += this.SinkOnInvokedVariant;
                eventSource.VariantExceptionOccurred += this.SinkOnVariantException;
                eventSource.FinishedInvocation += this.SinkOnFinishedInvocation;
            }
        }

        /// <summary>
        /// Removes the sink from the replication instance
        /// </summary>
        public void RemoveSink()
        {
            // The unlocked check skips the lock when nothing is sunk; the check inside the lock
            // handles a concurrent removal.
            if (this.processorToSink != null)
            {
                lock (this.sinkLock)
                {
                    if (this.processorToSink != null)
                    {
                        this.processorToSink.ExpandingCombinatorials -= this.SinkOnExpandingCombinatorials;
                        this.processorToSink.ExpandedCombinatorials -= this.SinkOnExpandedCombinatorials;
                        this.processorToSink.StartingInvocation -= this.SinkOnStartingInvocation;
                        this.processorToSink.InvokingVariant -= this.SinkOnInvokingVariant;
                        this.processorToSink.InvokedVariant -= this.SinkOnInvokedVariant;
                        this.processorToSink.VariantExceptionOccurred -= this.SinkOnVariantException;
                        this.processorToSink.FinishedInvocation -= this.SinkOnFinishedInvocation;
                        this.processorToSink = null;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates base hooking for expanding combination events
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <returns>Context for the event, defaults to null</returns>
        protected virtual object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            return null;
        }

        /// <summary>
        /// Indicates base hooking for expandined combination events
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <param name="fromExpandingCombinatorials">Context of the "beginning" part of the event</param>
        protected virtual void OnExpandedCombinatorials(object sender, PostExpansionEventArgs args, object fromExpandingCombinatorials)
        {
        }

        /// <summary>
        /// Indicates basic hooking for starting invocation events
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <returns>Context for use in variant events... not required when implementing</returns>
        protected virtual object OnStartingInvocation(object sender, StartingInvocationEventArgs args)
        {
            return null;
        }

        /// <summary>
        /// Indicates basic hooking for invoking variants
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <param name="fromStartingInvocation">Context from the "start" event</param>
        /// <returns>Context for use in variant exception events... not required when implementing</returns>
        protected virtual object OnInvokingVariant(object sender, InvocationEventArgs args, object fromStartingInvocation)
        {
            return null;
        }

        /// <summary>
        /// Indicates basic hooking for finishing invocation of variants
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <param name="fromInvokingVariant">Context of the "begin" variant event</param>
        /// <param name="fromVariantException">Context of a variant exception event (null on success)</param>
        /// <param name="fromStartingInvocation">Context from the "start" event</param>
        protected virtual void OnInvokedVariant(object sender, InvocationEventArgs args, object fromInvokingVariant, object fromVariantException, object fromStartingInvocation)
        {
        }

        /// <summary>
        /// Indicates basic hooking for variant exceptions
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <param name="fromInvokingVariant">Context of the "begin" variant event</param>
        /// <param name="fromStartingInvocation">Context from the "start" event</param>
        /// <returns>Context for a hook into an associated "onfinished" event</returns>
        protected virtual object OnVariantException(object sender, InvocationExceptionEventArgs args, object fromInvokingVariant, object fromStartingInvocation)
        {
            return null;
        }

        /// <summary>
        /// Indicates basic hooking for onfinished and cleaning up the sink
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        /// <param name="fromStartingInvocation">Context from the "start" event</param>
        protected virtual void OnFinishedInvocation(object sender, FinishedInvocationEventArgs args, object fromStartingInvocation)
        {
        }

        /// <summary>
        /// Handles the expanding combinatorials event calling the raw event and tacking on sink logic to it
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Expansion Event arguments</param>
        private void SinkOnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            // The context from the expanding event is kept in a single field and handed to the
            // matching expanded event.
            this.fromOnExpandingCombinatorials = this.OnExpandingCombinatorials(sender, args);
        }

        /// <summary>
        /// Handles the expanded combinatorials event calling the raw event and tacking on sink logic to it
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Expansion Event arguments</param>
        private void SinkOnExpandedCombinatorials(object sender, PostExpansionEventArgs args)
        {
            this.OnExpandedCombinatorials(sender, args, this.fromOnExpandingCombinatorials);
        }

        /// <summary>
        /// Handles the starting invocation event calling the raw event and tacking on sink logic to it
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Expansion Event arguments</param>
        private void SinkOnStartingInvocation(object sender, StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The start context is shared by every variant event and finish event until the next
            // start replaces it.
            this.fromOnStartingInvocation = this.OnStartingInvocation(sender, args);
            foreach (VariantExecutionInformation executionInfo in args.ExecutionInformation)
            {
                // Hints are added per variant at start; a variant repeated in one start, or not
                // cleared before a later start, makes Add throw.
                this.variantHints.Add(executionInfo, new VariantHints());
            }
        }

        /// <summary>
        /// Indicates base hooking for variant invocation events, calling the raw event and tacking on the sink logic
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Associated arguments</param>
        private void SinkOnInvokingVariant(object sender, InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Looks up the hint registered at start, so invoking a variant not announced in a
            // start event throws KeyNotFoundException.
            this.variantHints[args.VariantExecutionInformation].FromBeginVariant = this.OnInvokingVariant(sender, args, this.fromOnStartingInvocation);
        }

        /// <summary>
        /// Handles variant events, calling the raw event plus tacking on the sink logic to it
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Incoming event args</param>
        private void SinkOnInvokedVariant(object sender, InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            VariantHints hint = this.variantHints[args.VariantExecutionInformation];
            // The exception context stays null when no exception event fired for the variant.
            this.OnInvokedVariant(sender, args, hint.FromBeginVariant, hint.FromVariantException, this.fromOnStartingInvocation);
        }

        /// <summary>
        /// Handles variant exception events, calling the raw event and tacking on the sink logic on
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Incoming event args</param>
        private void SinkOnVariantException(object sender, InvocationExceptionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The begin context is passed on so an exception handler can relate to what the
            // invoking handler returned.
            this.variantHints[args.VariantExecutionInformation].FromVariantException = this.OnVariantException(sender, args, this.variantHints[args.VariantExecutionInformation].FromBeginVariant, this.fromOnStartingInvocation);
        }

        /// <summary>
        /// Handles the finished invocation event calling the raw event and tacking on the sink logic stuff
        /// </summary>
        /// <param name="sender">Event raiser</param>
        /// <param name="args">Incoming event args</param>
        private void SinkOnFinishedInvocation(object sender, FinishedInvocationEventArgs args)
        {
            // Finishing does not clear the per-variant hints, so they stay stored after the
            // invocation ends.
            this.OnFinishedInvocation(sender, args, this.fromOnStartingInvocation);
        }

        /// <summary>
        /// Encapsulates maintaining contexts on a per variant invocation basis
        /// </summary>
        private class VariantHints
        {
            /// <summary>
            /// Initializes a new instance of the VariantHints class
            /// </summary>
            public VariantHints()
            {
            }

            /// <summary>
            /// Gets or sets the object context of a beginning variant event that can later be propagated to a 
            /// variant exception event
            /// </summary>
            public object FromBeginVariant
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the object context of a variant exception event to later be propagated to a 
            /// finished invocation event
            /// </summary>
            public object FromVariantException
            {
                get;
                set;
            }
        }
    }
}
