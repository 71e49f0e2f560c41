using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    /// <summary>A test class driven by hand the way MSTest drives it: initialize, the test, cleanup.</summary>
    public class DrivenTest : DataDrivenTest
    {
        public DrivenTest(TestContext context)
        {
            TestContext = context;
        }

        public DrivenTest(TestContext context, MaDLybZ.Seed seed)
            : base(seed)
        {
            TestContext = context;
        }

        public TestContext TestContext { get; set; }

        /// <summary>Runs one whole test around <paramref name="test"/>; cleanup's exception, if any, is returned.</summary>
        public Exception RunTest(Action<DrivenTest> test)
        {
            DataDrivenTestInitialize();
            test(this);
            try
            {
                DataDrivenTestCleanup();
                return null;
            }
            catch (Exception exception)
            {
                return exception;
            }
        }

        public void InvokeOver(params int[] values)
        {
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

    [TestClass]
    public class OutcomeSummaryTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void CleanupPassesWhenEveryVariantPassed()
        {
            Assert.IsNull(new DrivenTest(TestContext).RunTest(t => t.InvokeOver(1, 2, 3)));
        }

        [TestMethod]
        public void CleanupFailsNamingTheFailedVariant()
        {
            Exception failure = new DrivenTest(TestContext).RunTest(t => t.InvokeOver(1, 13, 7));

            Assert.IsInstanceOfType(failure, typeof(AssertFailedException));
            StringAssert.Contains(failure.Message, "2 of 3 variations did not pass");
            StringAssert.Contains(failure.Message, "Variant \"value = 13\" resulted in Failed with \"unlucky 13\"");
            StringAssert.Contains(failure.Message, "Variant \"value = 7\" resulted in Inconclusive with");
        }

        [TestMethod]
        public void CleanupIsInconclusiveWhenNoVariantFailed()
        {
            Exception inconclusive = new DrivenTest(TestContext).RunTest(t => t.InvokeOver(1, 7));

            Assert.IsInstanceOfType(inconclusive, typeof(AssertInconclusiveException));
            StringAssert.Contains(inconclusive.Message, "value = 7");
        }
    }
}
