using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    /// <summary>A test class driven by hand the way MSTest drives one: initialize, the test, cleanup.</summary>
    public class DrivenTest : DataDrivenTest
    {
        public DrivenTest(TestContext context)
        {
            TestContext = context;
        }

        public DrivenTest(TestContext context, Seed seed)
            : base(seed)
        {
            TestContext = context;
        }

        public TestContext TestContext { get; set; }

        /// <summary>Gets what the variants recorded, in the order they ran.</summary>
        public ConcurrentQueue<string> Ran { get; } = new ConcurrentQueue<string>();

        /// <summary>Gets what the last <see cref="InvokeFullByName"/> reported of each variant.</summary>
        public IEnumerable<VariantExecutionInformation> Variants { get; private set; }

        public void InvokeByName(string name)
        {
            Invoke(name);
        }

        public void InvokeFullByName(string name)
        {
            Variants = InvokeFull(GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic), null, null, null, null);
        }

        /// <summary>Runs one whole test around <paramref name="test"/> as MSTest does, cleanup
        /// included; returns what failed the test: the test's exception, else cleanup's, else null.</summary>
        public Exception RunTest(Action test)
        {
            Exception failure = null;
            DataDrivenTestInitialize();
            try
            {
                test();
            }
            catch (Exception exception)
            {
                failure = exception;
            }

            try
            {
                DataDrivenTestCleanup();
            }
            catch (Exception exception)
            {
                failure = failure ?? exception;
            }

            return failure;
        }
    }
}
