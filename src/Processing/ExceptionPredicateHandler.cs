/*
 * Attaches an exception predicate to a ProcessorEvents source, so each reported variant exception
 * sets Continue from the predicate's result.
 */
namespace Microsoft.Test.DataDriven.Processing
{
    using System;

    public class ExceptionPredicateHandler
    {
        private Predicate<Exception> toWrap;
        private ProcessorEvents toSink;

        public ExceptionPredicateHandler(Predicate<Exception> occurred)
        {
            this.toWrap = occurred;
        }

        private void OnVariantExceptionOccurred(object sender, InvocationExceptionEventArgs args)
        {
            // The predicate's return value decides Continue for that exception.
            args.Continue = this.toWrap(args.Exception);
        }

        public void Remove()
        {
            // Unsubscribes only if Sink was called. Clearing the reference makes later Remove
            // calls do nothing.
            if (this.toSink != null)
            {
                this.toSink.VariantExceptionOccurred -= OnVariantExceptionOccurred;
                this.toSink = null;
            }
        }

        public void Sink(ProcessorEvents eventSource)
        {
            if (eventSource == null)
            {
                throw new ArgumentNullException("eventSource");
            }

            this.toSink = eventSource;
            eventSource.VariantExceptionOccurred += this.OnVariantExceptionOccurred;
        }
    }
}
