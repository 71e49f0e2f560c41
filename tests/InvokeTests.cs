using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class TypedInvokeTests : DataDrivenTest
    {
        private readonly List<object[]> ran = new List<object[]>();

        public TestContext TestContext { get; set; }

        [TestMethod]
        public void EveryPairOfThreeParametersRuns()
        {
            object[][] values = { new object[] { 1, 2, 3 }, new object[] { "a", "b" }, new object[] { true, false } };

            Invoke<int, string, bool>(Record, CreateData(1, 2, 3), CreateData("a", "b"), CreateData(true, false), new Constraint[0]);

            for (int first = 0; first < 3; first++)
            {
                for (int second = first + 1; second < 3; second++)
                {
                    foreach (object left in values[first])
                    {
                        foreach (object right in values[second])
                        {
                            Assert.IsTrue(ran.Any(r => r[first].Equals(left) && r[second].Equals(right)), left + " with " + right);
                        }
                    }
                }
            }

            Assert.IsTrue(ran.Count < 12, "pairwise runs fewer variants than all 12 combinations");
        }

        private void Record(int number, string letter, bool flag)
        {
            ran.Add(new object[] { number, letter, flag });
        }
    }
}
