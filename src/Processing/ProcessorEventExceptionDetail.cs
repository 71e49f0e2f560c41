namespace Microsoft.Test.DataDriven.Processing
{
    using System;

    /// <summary>
    /// Provides a source for detailing information about processor-eventing errors.
    /// </summary>
    public sealed class ProcessorEventExceptionDetail
    {
        /// <summary>
        /// Initializes a new instance of the ProcessorEventExceptionDetail class.
        /// </summary>
        /// <param name="exception">The exception that occurred.</param>
        /// <param name="target">The object that caused the error.</param>
        /// <param name="eventSource">The name of the event that sent the exception.</param>
        /// <param name="args">The event arguments at the time of the exception.</param>
        public ProcessorEventExceptionDetail(Exception exception, object target, string eventSource, EventArgs args)
        {
            // All values are stored as given; none are checked.
            this.Exception = exception;
            this.Target = target;
            this.EventSource = eventSource;
            this.EventArgs = args;
        }

        /// <summary>
        /// Gets the exception that was throws.
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the arguments at the time of the exception.
        /// </summary>
        public EventArgs EventArgs
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the object that caused the exception.
        /// </summary>
        public object Target
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the event name.
        /// </summary>
        public string EventSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the error message specified by the processor that caught the exception, if any.
        /// </summary>
        public string ProcessorSpecifiedErrorMessage
        {
            // Left null unless the catching processor sets it.
            get;
            set;
        }
    }
}
