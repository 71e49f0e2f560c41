/*
 * Exercises the typed Invoke overloads, the parameter data builders and the Combination generator
 * from a test class that itself derives from DataDrivenTest. Each Record overload appends one
 * variant's arguments to the ran list, and Ran flattens those entries into concatenated strings
 * for comparison with the expected combinations. Tests that call Invoke more than once clear ran
 * between calls, because the list belongs to the whole instance. The Combination test works on
 * DataRow sets directly, and Rows flattens each row into a space-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    /// <summary>
    /// Bits 1, 2 and 4 give eight combinations, from None (0) up to All (7).
    /// </summary>
    [Flags]
    public enum Access
    {
        None = 0,
        Read = 1,
        Write = 2,
        Execute = 4,
        All = 7,
    }

    public enum Color
    {
        Red,
        Green,
        Blue,
    }

    [TestClass]
    public class TypedInvokeTests : DataDrivenTest
    {
        /// <summary>
        /// Each entry holds one variant's arguments in parameter order.
        /// </summary>
        private readonly List<object[]> ran = new List<object[]>();

        public TestContext TestContext { get; set; }

        [TestMethod]
        public void EveryPairOfThreeParametersRuns()
        {
            // values mirrors the data passed to Invoke, so the loops below can check every pair of
            // parameter positions.
            object[][] values = { new object[] { 1, 2, 3 }, new object[] { "a", "b" }, new object[] { true, false } };

            Invoke<int, string, bool>(Record, CreateData(1, 2, 3), CreateData("a", "b"), CreateData(true, false), new Constraint[0]);

            // For each pair of positions, (0,1), (0,2) and (1,2), every value at the first
            // position must appear with every value at the second in some run, for example 3 with
            // "b" and "b" with false.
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

            // Full combination would need 3 × 2 × 2 = 12 runs, so fewer runs show that the data
            // was reduced to pairwise coverage.
            Assert.IsTrue(ran.Count < 12, "pairwise runs fewer variants than all 12 combinations");
        }

        [TestMethod]
        public void ConstraintsDropCombinations()
        {
            // The typed constraint keeps pairs with different values, leaving 6 of the 9 pairs.
            Invoke<int, int>(Record, CreateData(1, 2, 3), CreateData(1, 2, 3), (Constraint<int, int>)((a, b) => a != b));
            CollectionAssert.AreEquivalent(new[] { "12", "13", "21", "23", "31", "32" }, Ran());

            ran.Clear();
            // The row constraint reads columns by the parameter names first and second; 1+3, 2+2
            // and 3+1 are the only sums of 4.
            Invoke<int, int>(Record, CreateData(1, 2, 3), CreateData(1, 2, 3), (Constraint)(row => (int)row["first"] + (int)row["second"] == 4));
            CollectionAssert.AreEquivalent(new[] { "13", "22", "31" }, Ran());
        }

        [TestMethod]
        public void EnumDataCoversMembersAndFlagCombinations()
        {
            Invoke<Color>(Record, CreateDataFromEnum<Color>(), new Constraint[0]);
            CollectionAssert.AreEquivalent(new[] { "Red", "Green", "Blue" }, Ran());

            ran.Clear();
            // Passing true adds flag combinations, so all eight values 0 to 7 appear, compared in
            // ToString form such as "Read, Write" for 3.
            Invoke<Access>(Record, CreateDataFromEnum<Access>(true), new Constraint[0]);
            CollectionAssert.AreEquivalent(Enumerable.Range(0, 8).Select(bits => ((Access)bits).ToString()).ToArray(), Ran());
        }

        [TestMethod]
        public void RandomDataComesFromEquivalentSetsAndFactories()
        {
            ParameterData<int> equivalent = new ParameterData<int>();
            // The expected count of 6 treats this as three equivalent sets, each giving one value
            // from 10, 20 and 30.
            equivalent.AddAsEquivalentSet(new[] { 10, 20, 30 }, 3);
            // Values from the two generators are only checked to come from that pair, not in any
            // order.
            var factory = new FactorySet<string>(new Seed(5), () => "made", () => "built");

            Invoke<int, string>(Record, equivalent, CreateFactoryData(factory, 2), new Constraint[0]);

            Assert.AreEqual(6, ran.Count, "three equivalent sets by two factory entries");
            Assert.IsTrue(ran.All(r => new[] { 10, 20, 30 }.Contains((int)r[0]) && new[] { "made", "built" }.Contains((string)r[1])));

            ran.Clear();
            // An equivalent set inserted straight into EquivalentSets is still one set, so with a
            // single string value exactly one variant runs.
            ParameterData<int> inserted = new ParameterData<int>();
            inserted.EquivalentSets.Insert(0, equivalent.EquivalentSets[0]);
            Invoke<int, string>(Record, inserted, CreateData("x"), new Constraint[0]);
            Assert.AreEqual(1, ran.Count);
        }

        [TestMethod]
        public void FactorySetAttributeProducesValuesFromTheTestClass()
        {
            // FactorySet names MakeWidget, so each of the two numbers is paired with its result,
            // giving "1widget" and "2widget".
            Invoke("RecordFactoryValue");

            CollectionAssert.AreEquivalent(new[] { "1widget", "2widget" }, Ran());
        }

        [TestMethod]
        public void CombinationBuildsFullPairwiseMinimumRandomAndConstrainedSets()
        {
            // Named data lets constraints read row columns as "a", "b" and "c".
            ParameterData a = CreateData(1, 2, 3);
            ParameterData b = CreateData(1, 2);
            ParameterData c = CreateData(true, false);
            a.Name = "a";
            b.Name = "b";
            c.Name = "c";
            Combination combination = new Combination(new Seed(3), a, b, c);

            // With 3 × 2 × 2 values both the full set and the 3-wise set hold 12 distinct rows.
            Assert.AreEqual(12, Rows(combination.FullCombinations).Distinct().Count());
            Assert.AreEqual(12, Rows(combination.GetNWiseCombination(3)).Distinct().Count());
            // Rows join as "a b c", so the first three characters hold the a and b values, and
            // three of the six a-b pairs are checked in the pairwise set.
            CollectionAssert.IsSubsetOf(new[] { "1 2", "3 1", "2 2" }, Rows(combination.PairWiseCombinations).Select(r => r.Substring(0, 3)).ToList());
            Assert.IsTrue(Rows(combination.PairWiseCombinations).Count < 12);
            // The minimum set need only cover every value of a, checked on the first character.
            CollectionAssert.IsSubsetOf(new[] { "1", "2", "3" }, Rows(combination.MinimumCombinations).Select(r => r.Substring(0, 1)).ToList());
            // 100 rows drawn from only 12 distinct combinations means the random set repeats rows.
            Assert.AreEqual(100, Rows(combination.RandomCombinations).Count);

            // The delegate takes the columns by position; a≠b removes the four rows with 1 1 or 2
            // 2, and z || x > 2 then drops 1 2 False and 2 1 False, leaving six rows.
            combination.AddConstraint(row => (int)row["a"] != (int)row["b"]);
            combination.AddConstraintDelegate(new Func<int, int, bool, bool>((x, y, z) => z || x > 2));
            CollectionAssert.AreEquivalent(new[] { "1 2 True", "2 1 True", "3 1 True", "3 2 True", "3 1 False", "3 2 False" }, Rows(combination.FullCombinations));
        }

        private static List<string> Rows(IEnumerable<DataRow> rows)
        {
            // ItemArray holds the columns in order, so a row of 1, 2 and true becomes "1 2 True".
            return rows.Select(row => string.Join(" ", row.ItemArray)).ToList();
        }

        private string[] Ran()
        {
            // Concatenates a run's arguments, so 1 and 2 become "12".
            return ran.Select(r => string.Concat(r)).ToArray();
        }

        private void Record(int first, int second)
        {
            ran.Add(new object[] { first, second });
        }

        private void Record(int number, string letter, bool flag)
        {
            ran.Add(new object[] { number, letter, flag });
        }

        private void Record(int number, string text)
        {
            ran.Add(new object[] { number, text });
        }

        private void Record(Color color)
        {
            ran.Add(new object[] { color });
        }

        private void Record(Access access)
        {
            ran.Add(new object[] { access });
        }

        /// <summary>
        /// AllValueSet supplies 1 and 2, and FactorySet names the instance method whose result
        /// fills made.
        /// </summary>
        private void RecordFactoryValue([AllValueSet(1, 2)] int number, [FactorySet("MakeWidget")] string made)
        {
            ran.Add(new object[] { number, made });
        }

        private string MakeWidget()
        {
            return "widget";
        }
    }
}
