namespace Microsoft.Test.DataDriven
{
    using System;
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;

    /// <summary>
    /// When applied to a method, designates the combinatorial invocation of the
    /// method should be threaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ThreadedProcessorAttribute : Attribute
    {
        /// <summary>
        /// Initializes an instance of the ThreadedProcessorAttribute class.
        /// </summary>
        public ThreadedProcessorAttribute()
        {
            // With the defaults, the thread pool is used, a thread count of 0 is passed as is for
            // ThreadedProcessor to interpret, and the processor decorates the default invocation.
            this.UseThreadPool = true;
            this.ThreadCount = 0;
            this.DefaultInvocation = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the threaded processor should
        /// use the ThreadPool for execution.
        /// </summary>
        public bool UseThreadPool { get; set; }

        /// <summary>
        /// Gets or sets the number of concurrent threads the threaded processor
        /// should run.
        /// </summary>
        public int ThreadCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the threaed processor should decorate
        /// the default invocation behavior or override it entirely.
        /// </summary>
        public bool DefaultInvocation { get; set; }

        /// <summary>
        /// Discovers the specialized threaded processor.
        /// </summary>
        /// <param name="sender">The object that fired the discovery event.</param>
        /// <param name="args">Contains the target object and method that is under inspection during discovery.</param>
        [DataDrivenProcessor]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False Positive - Parameter is validated.")]
        public void DiscoverProcessor(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Setting args.Processor is how discovery receives the processor. Because
            // AllowMultiple is true, several attributes on one method each assign it in turn, and
            // the result depends on attribute order. The current property values are captured when
            // discovery runs.
            args.Processor = new ThreadedProcessor(this.DefaultInvocation, this.ThreadCount, this.UseThreadPool, args.Seed);
        }
    }
}
