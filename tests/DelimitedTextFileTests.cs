/*
 * Drives methods whose data come from delimited text files under Data and compares what their
 * variants enqueue in Ran through RunTest. DelimitedTextFileParameterSet supplies whole rows, and
 * DelimitedTextFileParameterValueSet supplies one column, chosen by name or index. The expected
 * strings show that people.csv has a header row, three people and a trailer row named total, and
 * that colors.csv holds two colors.
 */
using System;
using System.Linq;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class DelimitedTextFileTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void ParameterSetRunsEachRowOrCombinesTheColumns()
        {
            var test = new FileTest(TestContext);
            Assert.IsNull(test.RunTest(() => test.InvokeByName("EachRow")));
            // HeaderSize and TrailerSize skip the first and last rows. The expected strings show
            // that a quoted field keeps its embedded comma and quotes, and that bob's note arrives
            // as null.
            CollectionAssert.AreEqual(new[] { "alice 30 says \"hi\", twice", "bob 41 [null]", "carol 25 plain" }, test.Ran.ToArray());

            var combined = new FileTest(TestContext);
            Assert.IsNull(combined.RunTest(() => combined.InvokeByName("Combined")));
            // 3 names × 3 ages, combined rather than paired, give 9 distinct strings.
            Assert.AreEqual(9, combined.Ran.Distinct().Count(), string.Join(";", combined.Ran));
        }

        [TestMethod]
        public void ValueSetSuppliesOneParameterByColumnNameOrIndex()
        {
            var test = new FileTest(TestContext);
            Assert.IsNull(test.RunTest(() => test.InvokeByName("ByColumn")));

            // Without a TrailerSize the total row is read as a person too, so 4 people × 2 colors
            // = 8 variants.
            CollectionAssert.AreEquivalent(new[] { "alice red", "alice blue", "bob red", "bob blue", "carol red", "carol blue", "total red", "total blue" }, test.Ran.ToArray());

            var configured = new FileTest(TestContext);
            Assert.IsNull(configured.RunTest(() => configured.InvokeByName("ConfiguredColumn")));
            // With the trailer skipped, the Age column gives three values, passed as they are to a
            // string parameter named name.
            CollectionAssert.AreEquivalent(new[] { "30", "41", "25" }, configured.Ran.ToArray());
        }

        [TestMethod]
        public void MissingFileFailsWithTheReadersException()
        {
            var test = new FileTest(TestContext);
            Exception failure = test.RunTest(() => test.InvokeByName("Missing"));

            // A missing file is expected to surface as a CombinatorialProcessingException wrapping
            // the reader's NotSupportedException, before any variant runs.
            Assert.IsInstanceOfType(failure, typeof(Processing.CombinatorialProcessingException));
            Assert.IsInstanceOfType(failure.InnerException, typeof(NotSupportedException));
            Assert.AreEqual(0, test.Ran.Count);
        }

        private class FileTest : DrivenTest
        {
            public FileTest(TestContext context)
                : base(context)
            {
            }

            [DelimitedTextFileParameterSet(@"Data\people.csv", HeaderSize = 1, TrailerSize = 1)]
            private void EachRow(string name, int age, string note)
            {
                Ran.Enqueue(name + " " + age + " " + (note ?? "[null]"));
            }

            [DelimitedTextFileParameterSet(@"Data\people.csv", HeaderSize = 1, TrailerSize = 1, ExpandCombinatorials = true)]
            private void Combined(string name, int age)
            {
                Ran.Enqueue(name + " " + age);
            }

            private void ByColumn(
                [DelimitedTextFileParameterValueSet(File = @"Data\people.csv", HeaderSize = 1, ColumnName = "Name")] string person,
                [DelimitedTextFileParameterValueSet(File = @"Data\colors.csv", ColumnIndex = 0)] string color)
            {
                Ran.Enqueue(person + " " + color);
            }

            private void ConfiguredColumn(
                [DelimitedTextFileParameterValueSet(File = @"Data\people.csv", HeaderSize = 1, TrailerSize = 1, ColumnName = "Age")] string name)
            {
                Ran.Enqueue(name);
            }

            [DelimitedTextFileParameterSet(@"Data\absent.csv", HeaderSize = 1)]
            private void Missing(string name)
            {
                Ran.Enqueue(name);
            }
        }
    }
}
