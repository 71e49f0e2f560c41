namespace Microsoft.Test.DataDriven.Processing
{
    using System;

    /// <summary>
    /// Class for events that the processor may fire during enumeration of combinatorial
    /// attrbutes and variation invocation.
    /// </summary>
    public abstract class ProcessorEvents
    {
        /// <summary>
        /// Occurs before combinatorial enumeration begins when the Processor expands its
        /// known variations into total invocations for the Processor's method.
        /// </summary>
        public event EventHandler<PreExpansionEventArgs> ExpandingCombinatorials;

        /// <summary>
        /// Occurs after the Processor has expanded the combinatorial parameters into
        /// variations for the processor
        /// </summary>
        public event EventHandler<PostExpansionEventArgs> ExpandedCombinatorials;

        /// <summary>
        /// Occurs immediately before an Invocation is executed on a range of varaitions.
        /// </summary>
        public event EventHandler<StartingInvocationEventArgs> StartingInvocation;

        /// <summary>
        /// Occurs immediately before a single variant is invoked.
        /// </summary>
        public event EventHandler<InvocationEventArgs> InvokingVariant;

        /// <summary>
        /// Occurs immediately after a single variant has been invoked.
        /// </summary>
        public event EventHandler<InvocationEventArgs> InvokedVariant;

        /// <summary>
        /// Occurs when an exception is handled during the invocation of a variant.
        /// </summary>
        public event EventHandler<InvocationExceptionEventArgs> VariantExceptionOccurred;

        /// <summary>
        /// Occurs immediately after variations have finished executing.
        /// </summary>
        public event EventHandler<FinishedInvocationEventArgs> FinishedInvocation;

        /// <summary>
        /// Clears all delegates that are attached in the Combinatorial Processing event model.
        /// </summary>
        public void ClearAllDelegates()
        {
            // Each event is cleared through its backing field, which is why the events must stay
            // field-like. Subscribers added during or after this call are not affected.
            ClearDelegates(ref ExpandingCombinatorials);
            ClearDelegates(ref ExpandedCombinatorials);
            ClearDelegates(ref StartingInvocation);
            ClearDelegates(ref InvokingVariant);
            ClearDelegates(ref InvokedVariant);
            ClearDelegates(ref VariantExceptionOccurred);
            ClearDelegates(ref FinishedInvocation);
        }

        /// <summary>
        /// Notifies the processor that the invocation engine is about to invoke a variant.
        /// </summary>
        /// <param name="args">The arguments for the InvokingVariant event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        public ProcessorEventExceptionDetail InvocationEngineInvokingVariant(InvocationEventArgs args)
        {
            // The public notifiers validate here as well as in the Fire methods, so a null
            // argument fails before any handler runs.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return FireInvokingVariant(args);
        }

        /// <summary>
        /// Notifies the processor that the invocation engine handled an exception from a variant.
        /// </summary>
        /// <param name="args">The arguments for the VariantExceptionOccurred event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        public ProcessorEventExceptionDetail InvocationEngineHandledException(InvocationExceptionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return FireVariantExceptionOccurred(args);
        }

        /// <summary>
        /// Notifies the processor that the invocation engine has invoked a variant.
        /// </summary>
        /// <param name="args">The arguments for the InvokedVariant event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        public ProcessorEventExceptionDetail InvocationEngineInvokedVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return FireInvokedVariant(args);
        }

        /// <summary>
        /// Fires the ExpandingCombinatorials event.
        /// </summary>
        /// <param name="args">The arguments for the ExpandingCombinatorials event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireExpandingCombinatorials(PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<PreExpansionEventArgs>(ExpandingCombinatorials, args);
        }

        /// <summary>
        /// Fires the ExpandedCombinatorials event.
        /// </summary>
        /// <param name="args">The arguments for the ExpandedCombinatorials event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireExpandedCombinatorials(PostExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<PostExpansionEventArgs>(ExpandedCombinatorials, args);
        }

        /// <summary>
        /// Fires the StartingInvocation event.
        /// </summary>
        /// <param name="args">The arguments for the StartingInvocation event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireStartingInvocation(StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<StartingInvocationEventArgs>(StartingInvocation, args);
        }

        /// <summary>
        /// Fires the InvokingVariant event.
        /// </summary>
        /// <param name="args">The arguments for the InvokingVariant event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireInvokingVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<InvocationEventArgs>(InvokingVariant, args);
        }

        /// <summary>
        /// Fires the InvokedVariant event.
        /// </summary>
        /// <param name="args">The arguments for the InvokedVariant event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireInvokedVariant(InvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<InvocationEventArgs>(InvokedVariant, args);
        }

        /// <summary>
        /// Fires the VariantExceptionOccurred event.
        /// </summary>
        /// <param name="args">The arguments for the VariantExceptionOccurred event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireVariantExceptionOccurred(InvocationExceptionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<InvocationExceptionEventArgs>(VariantExceptionOccurred, args);
        }

        /// <summary>
        /// Fires the FinishedInvocation event.
        /// </summary>
        /// <param name="args">The arguments for the FinishedInvocation event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        protected ProcessorEventExceptionDetail FireFinishedInvocation(FinishedInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            return TryFireEvent<FinishedInvocationEventArgs>(FinishedInvocation, args);
        }

        /// <summary>
        /// Fires an event, trapping any exceptions and returning them in the event processor event
        /// exception detail.  This allows ProcessorEventOccured to participate in the exception
        /// notification system.
        /// </summary>
        /// <typeparam name="T">The type of event arguments to pass to the event.</typeparam>
        /// <param name="handler">The event handler to invoke.</param>
        /// <param name="args">The arguments to pass to the event.</param>
        /// <returns>A Processor Exception Detail object representing an exception thrown from one of the event's sinks</returns>
        private ProcessorEventExceptionDetail TryFireEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            // Null is returned when no handler is attached or every handler completes without
            // throwing.
            ProcessorEventExceptionDetail detail = null;
            // This tracks the delegate being run, so that after a throw it names the handler that
            // failed.
            Delegate failedDelegate = null;

            if (handler != null)
            {
                try
                {
                    // Handlers run one at a time in subscription order. The first handler that
                    // throws stops the loop, so later subscribers are never called for this event.
                    foreach (Delegate invocation in handler.GetInvocationList())
                    {
                        failedDelegate = invocation;
                        // DynamicInvoke wraps any handler exception in a
                        // TargetInvocationException, which is the only exception type caught
                        // below. This is why the handler's own exception is reached through
                        // InnerException.
                        invocation.DynamicInvoke(this, args);
                    }
                }
                catch (System.Reflection.TargetInvocationException outer)
                {
                    // This records the exception the handler threw, and the object and method
                    // name of the failing delegate.
                    detail = new ProcessorEventExceptionDetail(
                        outer.InnerException,
                        failedDelegate.Target,
                        failedDelegate.Method.Name,
                        args);
                }

                if (detail != null)
                {
                    // Only a failing handler that belongs to a ProcessorEventSink is told about
                    // its own exception. Static handlers and other targets only get the returned
                    // detail.
                    ProcessorEventSink sink = failedDelegate.Target as ProcessorEventSink;
                    if (sink != null)
                    {
                        sink.ProcessorEventOccurred(detail);
                    }
                }
            }

            // Callers get the detail so they can decide how to report a sink failure. The
            // exception is never rethrown from here.
            return detail;
        }

        /// <summary>
        /// Given an event, this trivial algorithm will clear all sink/delegates from the event source.  It
        /// does this by taking a copy of the delegate list from the event to remove and removing them
        /// as sinks from the event.  Each delegate will no longer be attached to the event.
        /// </summary>
        /// <typeparam name="T">The type of the event.</typeparam>
        /// <param name="handler">The event to remove behaviors from.</param>
        private static void ClearDelegates<T>(ref EventHandler<T> handler) where T : EventArgs
        {
            // Removing each delegate from a snapshot of the invocation list leaves the field null
            // once the last one is removed. An event with no subscribers is left untouched.
            if (handler != null)
            {
                foreach (Delegate toRemove in handler.GetInvocationList())
                {
                    handler -= (EventHandler<T>)toRemove;
                }
            }
        }
    }
}
