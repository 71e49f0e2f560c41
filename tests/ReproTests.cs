/*
 * Checks repro support for a seeded test: a failing variant writes a Repro attribute with the seed
 * and its variation number to the trace, and a method marked with that attribute and OnlyRepro
 * runs just that variation. ReproTest passes seed 42 to the base class, and Reproduced repeats
 * Failing's parameters. The test therefore expects variation 7 of the repro run to be the same
 * combination the failing run produced at that position. A repro number beyond the generated
 * variations fails before any variant runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class ReproTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void FailingVariantNamesItsReproAndReproRunsOnlyIt()
        {
            var failing = new ReproTest(TestContext);
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            // The repro hint goes to Trace, so a listener on a StringWriter captures it, and
            // finally removes the listener so later tests do not write into it.
            Trace.Listeners.Add(listener);
            try
            {
                Assert.IsNotNull(failing.RunTest(() => failing.InvokeByName("Failing")));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            string[] ran = failing.Ran.ToArray();
            // Variations are numbered from 1 in run order, so the first run whose number is 3, the
            // first failing one, gives its index plus one.
            int variation = Array.FindIndex(ran, r => r.StartsWith("3")) + 1;
            StringAssert.Contains(trace.ToString(), "[Repro(42, " + variation + ")]");

            var repro = new ReproTest(TestContext);
            // The repro must run exactly the one combination the failing run produced at that
            // variation and record work item 1234 on its result.
            Assert.IsNull(repro.RunTest(() => repro.InvokeFullByName("Reproduced")));
            CollectionAssert.AreEqual(new[] { ran[variation - 1] }, repro.Ran.ToArray());
            CollectionAssert.AreEqual(new[] { 1234 }, repro.Variants.Single().TestResult.WorkItemIds.ToArray());
        }

        [TestMethod]
        public void ReproOfAVariationThatWasNotGeneratedFails()
        {
            var test = new ReproTest(TestContext);
            // Three values give only three variations, so asking for 99 fails before any variant
            // runs.
            Exception failure = test.RunTest(() => test.InvokeByName("BeyondTheLast"));

            Assert.IsInstanceOfType(failure.InnerException, typeof(InvalidOperationException));
            StringAssert.Contains(failure.InnerException.Message, "Cannot repro variation 99, because only 3 variations were generated.");
            Assert.AreEqual(0, test.Ran.Count);
        }

        private class ReproTest : DrivenTest
        {
            public ReproTest(TestContext context)
                : base(context, new Seed(42))
            {
            }

            private void Failing([AllValueSet(1, 2, 3)] int number, [AllValueSet("a", "b", "c")] string letter, [AllValueSet(1, 2, 3)] int other)
            {
                Ran.Enqueue(number + letter + other);
                if (number == 3)
                {
                    throw new InvalidOperationException("three");
                }
            }

            /// <summary>
            /// OnlyRepro limits the run to variation 99, which lies beyond the three generated.
            /// </summary>
            [Repro(42, 99, OnlyRepro = true)]
            private void BeyondTheLast([AllValueSet(1, 2, 3)] int number)
            {
                Ran.Enqueue(number.ToString());
            }

            [Repro(42, 7, OnlyRepro = true, WorkItem = 1234)]
            private void Reproduced([AllValueSet(1, 2, 3)] int number, [AllValueSet("a", "b", "c")] string letter, [AllValueSet(1, 2, 3)] int other)
            {
                Ran.Enqueue(number + letter + other);
            }
        }
    }
}
