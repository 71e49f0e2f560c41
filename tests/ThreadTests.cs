/*
 * Checks the ThreadedProcessor attribute. Pooled's variants run off the calling thread and a
 * failing one is still reported, while Counted uses two dedicated threads, so at most two variants
 * overlap. Run records each variant's value and thread and measures overlap with an interlocked
 * counter shared by all threads. It sleeps 100 ms so that concurrent variants really do overlap.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class ThreadTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void ThreadPoolRunsEveryVariantAndReportsFailures()
        {
            var test = new ThreadTest(TestContext);
            Exception failure = test.RunTest(() => test.InvokeByName("Pooled"));

            CollectionAssert.AreEquivalent(new[] { "1", "2", "3", "4", "5", "6" }, test.Ran.ToArray());
            // No variant ran on the test's own thread.
            Assert.IsFalse(test.Threads.Contains(Thread.CurrentThread.ManagedThreadId));
            StringAssert.Contains(failure.Message, "Variant \"value = 4\" resulted in Failed with \"four\"");

            var none = new ThreadTest(TestContext);
            // Running on a task with a timeout makes a run that waits forever on variants that
            // never start fail the test instead of hanging it.
            var run = System.Threading.Tasks.Task.Run(() => none.RunTest(none.InvokeNone));
            Assert.IsTrue(run.Wait(10000), "with every combination constrained away there is nothing to wait for");
            Assert.AreEqual(0, none.Ran.Count);
        }

        [TestMethod]
        public void ThreadCountBoundsTheThreadsRunningVariants()
        {
            var test = new ThreadTest(TestContext);
            Assert.IsNull(test.RunTest(() => test.InvokeByName("Counted")));

            CollectionAssert.AreEquivalent(new[] { "1", "2", "3", "4", "5", "6" }, test.Ran.ToArray());
            Assert.AreEqual(2, test.MostAtOnce);
        }

        private class ThreadTest : DrivenTest
        {
            private int running;

            public ThreadTest(TestContext context)
                : base(context)
            {
            }

            public int MostAtOnce { get; private set; }

            public System.Collections.Concurrent.ConcurrentBag<int> Threads { get; } = new System.Collections.Concurrent.ConcurrentBag<int>();

            public void InvokeNone()
            {
                // The delegate constraint rejects every value, so no combination is left to run.
                Invoke("Pooled", new ParameterData[0], new Delegate[] { new Func<int, bool>(value => false) });
            }

            [ThreadedProcessor]
            private void Pooled([AllValueSet(1, 2, 3, 4, 5, 6)] int value)
            {
                Run(value);
                if (value == 4)
                {
                    throw new InvalidOperationException("four");
                }
            }

            [ThreadedProcessor(UseThreadPool = false, ThreadCount = 2)]
            private void Counted([AllValueSet(1, 2, 3, 4, 5, 6)] int value)
            {
                Run(value);
            }

            private void Run(int value)
            {
                // Increment returns how many variants are running now, this one included; the lock
                // keeps two threads from racing on the peak in MostAtOnce.
                int now = Interlocked.Increment(ref running);
                lock (Threads)
                {
                    MostAtOnce = Math.Max(MostAtOnce, now);
                }

                Threads.Add(Thread.CurrentThread.ManagedThreadId);
                Ran.Enqueue(value.ToString());
                // Keeps each variant busy long enough for others to start, so with ThreadCount 2
                // the peak reaches exactly 2.
                Thread.Sleep(100);
                Interlocked.Decrement(ref running);
            }
        }
    }
}
