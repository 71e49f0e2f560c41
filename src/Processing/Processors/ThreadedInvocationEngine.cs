namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using System.Threading;
    using Microsoft.Test.MaDLybZ;
    using Microsoft.Test.DataDriven.ResultsManagement;
    using Microsoft.VisualStudio.TestTools.Common;


    /// <summary>
    /// Invokes variants in threads spawned by the .NET ThreadPool or by Thread instances.
    /// </summary>
    public class ThreadedInvocationEngine : InvocationEngine
    {
        /// <summary>
        /// Either the ThreadPool is used or a thread is created for each variant, limited by a
        /// semaphore.
        /// </summary>
        private bool useThreadPool;
        private int numberOfThreads;

        /// <summary>
        /// Tracks exited variants..
        /// </summary>
        private long threadExit;

        /// <summary>
        /// Initializes a new instance of the ThreadedInvocationEngine class.
        /// </summary>
        /// <param name="useThreadPool">True to use the .NET ThreadPool for invoking
        /// variants, false to spawn threads directly.</param>
        /// <param name="numberOfThreads">The number of threads to use at a time, if not using the .NET ThreadPool. 0 for no constraint.</param>
        /// <param name="processorInvoker">A method that will be used to invoke a variant.</param>
        /// <param name="seedGenerator">A method that can generate a seed to use for a variant.</param>
        /// <param name="eventSource">Re-fire the original events that created this variant.</param>
        /// <param name="args">Contains information on a single variant.</param>
        public ThreadedInvocationEngine(bool useThreadPool, int numberOfThreads, VariationInvoker processorInvoker, SeedGenerator seedGenerator, ProcessorEvents eventSource, StartingInvocationEventArgs args)
            : base(processorInvoker, seedGenerator, eventSource, args)
        {
            this.numberOfThreads = numberOfThreads;
            this.useThreadPool = useThreadPool;
        }

        /// <summary>
        /// Invokes a set of variants.
        /// </summary>
        /// <param name="args">Contains the instance and methods to be invoked through reflection.</param>
        protected override void InvokeVariants(FinishedInvocationEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            Semaphore semaphore = null;
            try
            {
                // Set before any work is queued, so no worker can bring the count to zero early;
                // with no variants there is no worker, so the done event starts set.
                this.threadExit = args.ExecutionInformation.Count;
                using (ManualResetEventSlim allThreadsDone = new ManualResetEventSlim(this.threadExit == 0))
                using (ManualResetEventSlim canContinue = new ManualResetEventSlim(false))
                {
                    // Start invoking variants.
                    if (this.useThreadPool || this.numberOfThreads <= 0)
                    {
                        this.InvokeThreadPoolVariants(args, allThreadsDone, canContinue);
                    }
                    else
                    {
                        semaphore = this.InvokeThreadedVariants(args, allThreadsDone, canContinue);
                    }

                    // Wait on all of them to finish.
                    allThreadsDone.Wait();
                }
            }
            finally
            {
                // The semaphore outlives the spawning loop because workers call Release on it in
                // their finally blocks.
                if (semaphore != null)
                {
                    semaphore.Dispose();
                }
            }
        }

        /// <summary>
        /// Invokes a set of variants using threadpool threads.
        /// </summary>
        /// <param name="args">The variants to invoke.</param>
        /// <param name="waitEvent">The event to set when all variants have finished.</param>
        /// <param name="canContinue">If any threads fail in the threadpool, the rest of the variants will abort instead of run.</param>
        private void InvokeThreadPoolVariants(FinishedInvocationEventArgs args, ManualResetEventSlim waitEvent, ManualResetEventSlim canContinue)
        {
            int variantIndex = 0;
            foreach (VariantExecutionInformation executionInformation in args.ExecutionInformation)
            {
                // Nothing here limits how many variants run at once; the ThreadPool decides.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.InvokeThreadedVariant), new InvocationState(executionInformation, variantIndex++, waitEvent, canContinue));
            }
        }

        /// <summary>
        /// Invokes a set of variants using threads.
        /// </summary>
        /// <param name="args">Contains the instance and methods to be invoked through reflection.</param>
        /// <param name="waitEvent">An event that is set to indicate that all variants have been invoked.</param>
        /// <param name="canContinue">If any threads fail, we should stop running the remainder of the threads.</param>
        /// <returns>The opened semaphore. Dispose it when the invocation is finished.</returns>
        private Semaphore InvokeThreadedVariants(FinishedInvocationEventArgs args, ManualResetEventSlim waitEvent, ManualResetEventSlim canContinue)
        {
            int variantIndex = 0;

            // numberOfThreads slots; WaitOne blocks this thread until a running variant releases
            // its slot.
            Semaphore semaphore = new Semaphore(this.numberOfThreads, this.numberOfThreads);
            try
            {
                Thread thread;
                foreach (VariantExecutionInformation executionInformation in args.ExecutionInformation)
                {
                    semaphore.WaitOne();

                    thread = new Thread(new ParameterizedThreadStart(this.InvokeThreadedVariant));
                    thread.Start(new InvocationState(executionInformation, variantIndex++, waitEvent, canContinue) { Semaphore = semaphore });
                }
            }
            catch
            {
                // Disposing here can happen while started threads still hold the semaphore and
                // will later call Release.
                semaphore.Dispose();
                throw;
            }

            return semaphore;
        }

        /// <summary>
        /// Invokes a specific variant in its own thread.
        /// </summary>
        /// <param name="stateInfo">An object representing an InvocationState instance, containing information on the thread to invoke and events.</param>
        private void InvokeThreadedVariant(object stateInfo)
        {
            InvocationState invocationState = null;
            bool pushedContext = false;

            try
            {
                // Each worker pushes its own result context so that results are not mixed between
                // threads.
                TestResultContext.CurrentContext.PushResultContext();
                pushedContext = true;

                invocationState = (InvocationState)stateInfo;
                // Wait(0) only checks the event; once a failure has set it, later variants take
                // the abort branch.
                if (invocationState != null && !invocationState.ContinueEvent.Wait(0))
                {
                    bool continueInvoking = this.InvokeVariant(invocationState.VariantExecutionInformation, invocationState.VariantIndex);
                    if (!continueInvoking)
                    {
                        // If what we invoked aborted out, then make sure we abort the rest of the variants.
                        invocationState.ContinueEvent.Set();
                    }
                }
                else
                {
                    // Don't interrupt a running thread, and do not trample on a failed thread.
                    if (invocationState.VariantExecutionInformation.TestResult.Outcome == TestOutcome.Pending)
                    {
                        // Abort the remainder of the variants (if a variant occurs after a failed variant, don't run it.
                        invocationState.VariantExecutionInformation.TestResult.Outcome = TestOutcome.Error;
                        invocationState.VariantExecutionInformation.TestResult.ErrorMessage = ErrorMessages.PreviousFailureCausedVariantToBeAborted;
                    }
                }
            }
            finally
            {
                if (pushedContext)
                {
                    TestResultContext.CurrentContext.PopResultContext();
                }

                if (invocationState != null)
                {
                    if (invocationState.Semaphore != null)
                    {
                        // The slot is released before the count goes down, so the spawning loop
                        // can go on while the last variants finish.
                        invocationState.Semaphore.Release();
                    }

                    // Decrement is atomic, so exactly one worker sees zero and sets the done
                    // event.
                    if (Interlocked.Decrement(ref this.threadExit) == 0)
                    {
                        invocationState.Event.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Contains context on an invocation.
        /// </summary>
        private sealed class InvocationState
        {
            public InvocationState(VariantExecutionInformation executionInformation, int variantIndex, ManualResetEventSlim waitEvent, ManualResetEventSlim continueEvent)
            {
                this.VariantExecutionInformation = executionInformation;
                this.VariantIndex = variantIndex;
                // Set only on the dedicated-thread path; ThreadPool work items leave it null and
                // release nothing.
                this.Semaphore = null;
                this.Event = waitEvent;
                this.ContinueEvent = continueEvent;
            }

            /// <summary>
            /// Gets the variant information.
            /// </summary>
            public VariantExecutionInformation VariantExecutionInformation
            {
                get;
                private set;
            }

            /// <summary>
            /// Gets the variant index.
            /// </summary>
            public int VariantIndex
            {
                get;
                private set;
            }

            /// <summary>
            /// Gets or sets the semaphore.
            /// </summary>
            public Semaphore Semaphore
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the event the invocation sets when invocation has finished.
            /// This event is shared between all threads and must be atomically incremented
            /// in the invoke thread method.
            /// </summary>
            public ManualResetEventSlim Event
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the continue event, which indicates whether threads should stop processing variants or not.
            /// </summary>
            public ManualResetEventSlim ContinueEvent
            {
                get;
                set;
            }
        }
    }
}
