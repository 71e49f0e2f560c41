namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// A processor that changes the default processing of variants to multithreaded.
    /// </summary>
    public class ThreadedProcessor : DefaultProcessor
    {
        private int numberOfThreads;
        private bool useThreadPool;

        /// <summary>
        /// Initializes a new instance of the ThreadedProcessor class.
        /// </summary>
        /// <param name="replaceDefault">Whether or not this processor will replace the builtin processor.</param>
        /// <param name="numberOfThreads">The number of threads to use to excute variants (0 for unlimited).</param>
        /// <param name="useThreadPool">True to use the .NET ThreadPool for thread allocation, false to spawn threads as needed.</param>
        /// <param name="parentSeed">The seed used to create the new seed value for an executor.</param>
        public ThreadedProcessor(bool replaceDefault, int numberOfThreads, bool useThreadPool, Seed parentSeed)
            : base(replaceDefault, parentSeed)
        {
            // Both values go unchanged to each engine; ThreadedInvocationEngine decides how they
            // are used.
            this.numberOfThreads = numberOfThreads;
            this.useThreadPool = useThreadPool;
        }

        /// <summary>
        /// Create a specialized invocation engine for threaded processing
        /// </summary>
        /// <param name="events">Runs a set of events that process variants.</param>
        /// <param name="args">Arguments for the starting invocation event.</param>
        /// <returns>An invocation engine that will invoke variants.</returns>
        public override InvocationEngine CreateInvocationEngine(ProcessorEvents events, StartingInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Each call builds a new engine, so no per-run state is shared between invocations.
            return new ThreadedInvocationEngine(this.useThreadPool, this.numberOfThreads, new VariationInvoker(this.ProcessVariant), new SeedGenerator(this.GenerateVariantSeed), events, args);
        }
    }
}
