/*
 * Checks the summary RunTest reports once every variant of one int parameter has run. Every value
 * passing gives no failure, a thrown exception gives a failed assertion naming each variant that
 * did not pass, and only inconclusive variants give an inconclusive result. Check throws for 13
 * and calls Assert.Inconclusive for 7, so the values chosen decide the outcome.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class OutcomeSummaryTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void CleanupPassesWhenEveryVariantPassed()
        {
            var test = new OutcomeTest(TestContext);
            Assert.IsNull(test.RunTest(() => test.InvokeOver(1, 2, 3)));
        }

        [TestMethod]
        public void CleanupFailsNamingTheFailedVariant()
        {
            var test = new OutcomeTest(TestContext);
            // 13 fails and 7 is inconclusive, so two of three do not pass, and each is listed by
            // "value = n", its outcome and its message.
            Exception failure = test.RunTest(() => test.InvokeOver(1, 13, 7));

            Assert.IsInstanceOfType(failure, typeof(AssertFailedException));
            StringAssert.Contains(failure.Message, "2 of 3 variations did not pass");
            StringAssert.Contains(failure.Message, "Variant \"value = 13\" resulted in Failed with \"unlucky 13\"");
            StringAssert.Contains(failure.Message, "Variant \"value = 7\" resulted in Inconclusive with");
        }

        [TestMethod]
        public void CleanupIsInconclusiveWhenNoVariantFailed()
        {
            var test = new OutcomeTest(TestContext);
            // Only 7 does not pass, and since it is inconclusive rather than failed the run ends
            // with AssertInconclusiveException.
            Exception inconclusive = test.RunTest(() => test.InvokeOver(1, 7));

            Assert.IsInstanceOfType(inconclusive, typeof(AssertInconclusiveException));
            StringAssert.Contains(inconclusive.Message, "value = 7");
        }

        private class OutcomeTest : DrivenTest
        {
            public OutcomeTest(TestContext context)
                : base(context)
            {
            }

            public void InvokeOver(params int[] values)
            {
                // An empty constraint array keeps every value, so each argument becomes one
                // variant.
                Invoke<int>(Check, CreateData(values), new Constraint[0]);
            }

            private void Check(int value)
            {
                if (value == 13)
                {
                    throw new InvalidOperationException("unlucky " + value);
                }

                if (value == 7)
                {
                    Assert.Inconclusive("maybe " + value);
                }
            }
        }
    }
}
