using System.Diagnostics;
using Microsoft.Test.DataDriven;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Example
{
    [TestClass]
    public class AdditionTest : DataDrivenTest
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void AdditionIsAssociative()
        {
            // Runs Add once per variant, so that every pair of values of any two parameters
            // comes up at least once (pairwise).
            Invoke<int, int, int>(Add, CreateData(-1, 0, 1), CreateData(2, 3), CreateData(10, 20), new Constraint[0]);
        }

        private void Add(int first, int second, int third)
        {
            // Trace output reaches the test's output; Console output written inside a variant is
            // kept on that variant's own result.
            Trace.WriteLine(string.Format("ran {0} + {1} + {2}", first, second, third));
            Assert.AreEqual((first + second) + third, first + (second + third));
        }
    }
}
