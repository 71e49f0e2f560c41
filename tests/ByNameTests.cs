/*
 * Checks that invoking a private method by name on a DataDrivenTest runs it once per variant that
 * its parameter attributes produce. The attributes cover value sets, member factories, line items
 * and combinatorial orders with instance or static constraint methods. Each variant appends a
 * string to the shared ran list, and a test clears that list before each further Invoke so an
 * assertion sees only one method's variants. Other cases check that an overload is picked by the
 * names and types of the ParameterData, and that bad calls throw messages naming what is wrong.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class ByNameTests : DataDrivenTest
    {
        /// <summary>
        /// Filled by the variant methods. MSTest makes a new instance for each test, so the list
        /// starts empty per test, but it must be cleared between invocations within one test.
        /// </summary>
        private readonly List<string> ran = new List<string>();

        public TestContext TestContext { get; set; }

        /// <summary>
        /// Referenced by name from MemberFactory on FromMemberFactory; each of its values 4 and 5
        /// is expected to pair with the single value z.
        /// </summary>
        public static IEnumerable<int> Numbers
        {
            get { return new[] { 4, 5 }; }
        }

        [TestMethod]
        public void AttributesSupplyTheValues()
        {
            Invoke("FromValueSets");
            // Two value sets of two values each give the full cross product, 2 × 2 = 4 variants;
            // AreEquivalent is used because their order is not asserted.
            CollectionAssert.AreEquivalent(new[] { "1x", "1y", "2x", "2y" }, ran);

            ran.Clear();
            Invoke("FromMemberFactory");
            CollectionAssert.AreEquivalent(new[] { "4z", "5z" }, ran);

            ran.Clear();
            Invoke("FromLineItems");
            CollectionAssert.AreEquivalent(new[] { "7a", "8b" }, ran);

            ran.Clear();
            Invoke("FromNullLineItem");
            // A line item holding a lone null is expected to run once, passing null as the only
            // argument, which is recorded as [null].
            CollectionAssert.AreEqual(new[] { "[null]" }, ran);
        }

        [TestMethod]
        public void CombinatorialSetsOrderAndConstraint()
        {
            Invoke("Constrained");

            // Differ rejects equal pairs, so no entry such as 11 may appear. Order 1 only needs
            // each value of first to show up, so fewer than the 6 allowed pairs of the 3 × 3 run.
            Assert.IsTrue(ran.All(r => r[0] != r[1]), string.Join(",", ran));
            CollectionAssert.IsSubsetOf(new[] { '1', '2', '3' }, ran.Select(r => r[0]).ToList());
            Assert.IsTrue(ran.Count < 6, "order 1 covers each value, not every pair");

            ran.Clear();
            Invoke("StaticallyConstrained");
            // Order 2 with the static Ascending constraint keeps exactly the pairs of the 9 where
            // first < second: 12, 13 and 23.
            CollectionAssert.AreEquivalent(new[] { "12", "13", "23" }, ran);
        }

        [TestMethod]
        public void OverloadIsChosenByParameterNamesAndTypes()
        {
            ParameterData count = CreateData(3);
            ParameterData label = CreateData("n");
            count.Name = "count";
            label.Name = "label";

            // The data are given label first, yet the expected output shows them matched to
            // parameters by name, and the int 3 for count selects the int overload.
            Invoke("Overloaded", new[] { label, count }, new System.Delegate[0]);
            CollectionAssert.AreEqual(new[] { "int count 3, label n" }, ran);

            ran.Clear();
            ParameterData text = CreateData("t");
            text.Name = "count";
            // Now count carries a string, so the string overload is expected instead.
            Invoke("Overloaded", new[] { label, text }, new System.Delegate[0]);
            CollectionAssert.AreEqual(new[] { "string count t, label n" }, ran);
        }

        [TestMethod]
        public void InvalidCallsNameWhatIsWrong()
        {
            var unknown = Assert.ThrowsException<System.ArgumentException>(() => Invoke("Missing"));
            StringAssert.Contains(unknown.Message, "'Missing'");

            ParameterData flag = CreateData(true);
            flag.Name = "count";
            // No overload takes a bool named count, so resolution fails; the message is expected
            // to name the method and list the given names and types.
            var unresolved = Assert.ThrowsException<System.ArgumentException>(() => Invoke("Overloaded", new[] { flag }, new System.Delegate[0]));
            StringAssert.Contains(unresolved.Message, "'Overloaded'");
            StringAssert.Contains(unresolved.Message, "(count)");
            StringAssert.Contains(unresolved.Message, "(Boolean)");

            // CreateDataFromEnum with a non-enum type is expected to throw NotSupportedException
            // naming Int32, and CreateData with no values an ArgumentException naming CreateData.
            StringAssert.Contains(Assert.ThrowsException<System.NotSupportedException>(() => CreateDataFromEnum<int>()).Message, "Int32");
            StringAssert.Contains(Assert.ThrowsException<System.ArgumentException>(() => CreateData<int>()).Message, "CreateData");
        }

        private void FromValueSets([AllValueSet(1, 2)] int number, [AllValueSet("x", "y")] string letter)
        {
            ran.Add(number + letter);
        }

        private void FromMemberFactory([MemberFactory("Numbers")] int number, [AllValueSet("z")] string letter)
        {
            ran.Add(number + letter);
        }

        [LineItem(7, "a")]
        [LineItem(8, "b")]
        private void FromLineItems(int number, string letter)
        {
            ran.Add(number + letter);
        }

        [LineItem(null)]
        private void FromNullLineItem(string letter)
        {
            ran.Add(letter ?? "[null]");
        }

        [Combinatorial(Order = 1, Constraint = "Differ")]
        private void Constrained([AllValueSet(1, 2, 3)] int first, [AllValueSet(1, 2, 3)] int second)
        {
            ran.Add(first.ToString() + second);
        }

        /// <summary>
        /// Found through the name in Constraint; it takes the same parameters as Constrained and
        /// returns whether a pair may run.
        /// </summary>
        private bool Differ(int first, int second)
        {
            return first != second;
        }

        [Combinatorial(Order = 2, Constraint = "Ascending")]
        private void StaticallyConstrained([AllValueSet(1, 2, 3)] int first, [AllValueSet(1, 2, 3)] int second)
        {
            ran.Add(first.ToString() + second);
        }

        /// <summary>
        /// Static, showing that a constraint is found whether it is an instance or a static method.
        /// </summary>
        private static bool Ascending(int first, int second)
        {
            return first < second;
        }

        private void Overloaded(int count, string label)
        {
            ran.Add("int count " + count + ", label " + label);
        }

        private void Overloaded(string count, string label)
        {
            ran.Add("string count " + count + ", label " + label);
        }
    }
}
