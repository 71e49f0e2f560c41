/*
 * Runs data-driven methods against SQL data and compares what their variants enqueue in Ran. The
 * class starts a TdsServer on local port 14333 over a fresh temporary database file, then creates
 * and fills a people table of three rows, with bob having no nickname. Each test drives a
 * DatabaseTest through RunTest: DBParameterSet supplies whole rows or, with ExpandCombinatorials,
 * combines the columns; DBParameterValueSet supplies one parameter from a column; typed Invoke
 * calls take data from CreateSqlData. All tests rely on StartServer having run; the queries they
 * run only read the table.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Microsoft.Test.DataDriven.Database;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SqlServerStandIn;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class DatabaseTests
    {
        /// <summary>The SQL Server stand-in that the class starts on this machine.</summary>
        private const string Connection = "Data Source=127.0.0.1,14333;User ID=tests;Password=none;Encrypt=false;Connect Timeout=10";

        private static TdsServer server;
        private static string databaseFile;

        public TestContext TestContext { get; set; }

        [ClassInitialize]
        public static void StartServer(TestContext context)
        {
            // A new GUID in the file name gives each run its own database file, which StopServer
            // deletes.
            databaseFile = Path.Combine(Path.GetTempPath(), "datadriven-" + Guid.NewGuid().ToString("N") + ".db");
            // Constructed before the connection below opens; its port must match the one in
            // Connection.
            server = new TdsServer(14333, databaseFile);
            using (var connection = new SqlConnection(Connection))
            {
                connection.Open();
                new SqlCommand("CREATE TABLE people (name TEXT, age INT, nickname TEXT)", connection).ExecuteNonQuery();
                foreach (var person in new[] { Tuple.Create("alice", 30, "al"), Tuple.Create("bob", 41, (string)null), Tuple.Create("carol", 25, "cc") })
                {
                    var insert = new SqlCommand("INSERT INTO people (name, age, nickname) VALUES (@name, @age, @nickname)", connection);
                    insert.Parameters.AddWithValue("@name", person.Item1);
                    insert.Parameters.AddWithValue("@age", person.Item2);
                    // AddWithValue with a CLR null leaves the parameter unsupplied, so bob's
                    // missing nickname is sent as DBNull.Value to store a SQL NULL.
                    insert.Parameters.AddWithValue("@nickname", (object)person.Item3 ?? DBNull.Value);
                    insert.ExecuteNonQuery();
                }
            }
        }

        [ClassCleanup]
        public static void StopServer()
        {
            // The server is disposed first, then the database file it was given is deleted.
            server.Dispose();
            File.Delete(databaseFile);
        }

        [TestMethod]
        public void ParameterSetRunsEachRowOrCombinesTheColumns()
        {
            var test = new DatabaseTest(TestContext);
            // RunTest returns null when neither the test nor cleanup threw. ORDER BY age fixes the
            // row order, so AreEqual checks it: carol 25, alice 30, bob 41.
            Assert.IsNull(test.RunTest(() => test.InvokeByName("EachRow")));
            CollectionAssert.AreEqual(new[] { "carol 25", "alice 30", "bob 41" }, test.Ran.ToArray());

            var combined = new DatabaseTest(TestContext);
            Assert.IsNull(combined.RunTest(() => combined.InvokeByName("Combined")));
            // With ExpandCombinatorials the 3 names and 3 ages are combined instead of paired, so
            // 3 × 3 = 9 distinct strings are expected.
            Assert.AreEqual(9, combined.Ran.Distinct().Count(), string.Join(";", combined.Ran));
        }

        [TestMethod]
        public void ParameterSetBindsSqlParametersAndPicksTheResultSet()
        {
            var test = new DatabaseTest(TestContext);
            // @min is bound to 30, so only alice 30 and bob 41 pass age >= @min.
            Assert.IsNull(test.RunTest(() => test.InvokeByName("Bound")));
            CollectionAssert.AreEqual(new[] { "alice 30", "bob 41" }, test.Ran.ToArray());

            var second = new DatabaseTest(TestContext);
            // TableIndex = 1 picks the second result set, the rows with age > 40, so only bob
            // runs.
            Assert.IsNull(second.RunTest(() => second.InvokeByName("SecondResultSet")));
            CollectionAssert.AreEqual(new[] { "bob 41" }, second.Ran.ToArray());

            var mapped = new DatabaseTest(TestContext);
            Assert.IsNull(mapped.RunTest(() => mapped.InvokeByName("MappedColumn")));
            // The parameter is named name but its DBParameterValueSet maps it to the nickname
            // column; rows in age order give cc, al and bob's null, and age is always 0.
            CollectionAssert.AreEqual(new[] { "cc 0", "al 0", "[null] 0" }, mapped.Ran.ToArray());
        }

        [TestMethod]
        public void ValueSetSuppliesOneParameterWithNulls()
        {
            var test = new DatabaseTest(TestContext);
            Assert.IsNull(test.RunTest(() => test.InvokeByName("Nicknames")));

            // IncludeNull keeps bob's null nickname beside al and cc, and combining those 3 with
            // ages 1 and 2 gives 3 × 2 = 6 variants.
            CollectionAssert.AreEquivalent(new[] { "al 1", "al 2", "cc 1", "cc 2", "[null] 1", "[null] 2" }, test.Ran.ToArray());

            var configured = new DatabaseTest(TestContext);
            Assert.IsNull(configured.RunTest(() => configured.InvokeByName("ConfiguredTableAndColumn")));
            // The second result set holds the people under 40, alice and carol, so the nickname
            // column gives al and cc.
            CollectionAssert.AreEquivalent(new[] { "al 0", "cc 0" }, configured.Ran.ToArray());
        }

        [TestMethod]
        public void TypedInvokeTakesSqlData()
        {
            var test = new DatabaseTest(TestContext);
            Assert.IsNull(test.RunTest(test.InvokeWithSql));

            // InvokeWithSql makes three calls: name and age rows as they are; names with the
            // constant 1, reading only the name column though age comes first; and nicknames with
            // 2. Bob's null nickname is expected to be left out of that last call.
            CollectionAssert.AreEquivalent(new[] { "alice 30", "bob 41", "carol 25", "alice 1", "bob 1", "carol 1", "al 2", "cc 2" }, test.Ran.ToArray());

            var names = DataDrivenTest.CreateSqlData<string>(Connection, "SELECT name FROM people", "name");
            names.AddAllValuesSet(new[] { "dave" });
            // The query's three names plus the locally added dave count as 3 + 1 = 4 expanded
            // values.
            Assert.AreEqual(4, names.CalculateExpandedValueCount(), "local values count with the query's rows");
        }

        [TestMethod]
        public void RejectedQueryFailsWithTheDatabaseError()
        {
            var test = new DatabaseTest(TestContext);
            Exception failure = test.RunTest(() => test.InvokeByName("Rejected"));

            // The database error is expected as the inner exception of what RunTest returns, with
            // the server's message naming the absent table, and no variant runs.
            var error = failure.InnerException as SqlException;
            Assert.IsNotNull(error, failure.ToString());
            StringAssert.Contains(error.Message, "no such table: absent");
            Assert.AreEqual(0, test.Ran.Count);
        }

        private class DatabaseTest : DrivenTest
        {
            public DatabaseTest(TestContext context)
                : base(context)
            {
            }

            public void InvokeWithSql()
            {
                // GetMethod with Instance and NonPublic finds the private Person for the
                // reflection-based call; the typed calls below pass Person as a delegate instead.
                InvokeWithSqlData(GetType().GetMethod("Person", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), Connection, "SELECT name, age FROM people", false);
                Invoke<string, int>(Person, CreateSqlData<string>(Connection, "SELECT age, name FROM people", "name"), CreateData(1), new Constraint[0]);
                Invoke<string, int>(Person, CreateSqlData<string>(Connection, "SELECT nickname FROM people", "nickname"), CreateData(2), new Constraint[0]);
            }

            [DBParameterSet(Connection, "SELECT name, age FROM people ORDER BY age")]
            private void EachRow(string name, int age)
            {
                Person(name, age);
            }

            [DBParameterSet(Connection, "SELECT name, age FROM people", ExpandCombinatorials = true)]
            private void Combined(string name, int age)
            {
                Person(name, age);
            }

            [DBParameterSet(Connection, "SELECT name, age FROM people WHERE age >= @min ORDER BY age", SqlParameterNames = new[] { "@min" }, SqlParameterValues = new object[] { 30 })]
            private void Bound(string name, int age)
            {
                Person(name, age);
            }

            [DBParameterSet(Connection, "SELECT name FROM people; SELECT name, age FROM people WHERE age > 40", TableIndex = 1)]
            private void SecondResultSet(string name, int age)
            {
                Person(name, age);
            }

            /// <summary>
            /// Only the first parameter comes from the database; the second's AllValueSet is
            /// combined with it.
            /// </summary>
            private void Nicknames(
                [DBParameterValueSet(ConnectionString = Connection, Query = "SELECT name, nickname FROM people", ColumnName = "nickname", IncludeNull = true)] string nick,
                [AllValueSet(1, 2)] int age)
            {
                Person(nick ?? "[null]", age);
            }

            [DBParameterSet(Connection, "SELECT name, nickname FROM people ORDER BY age")]
            private void MappedColumn([DBParameterValueSet(ColumnName = "nickname")] string name)
            {
                Person(name ?? "[null]", 0);
            }

            private void ConfiguredTableAndColumn(
                [DBParameterValueSet(ConnectionString = Connection, Query = "SELECT age FROM people; SELECT name, nickname FROM people WHERE age < 40", TableIndex = 1, ColumnName = "nickname")] string name)
            {
                Person(name, 0);
            }

            [DBParameterSet(Connection, "SELECT name FROM absent")]
            private void Rejected(string name)
            {
                Person(name, 0);
            }

            /// <summary>
            /// Every variant method records through here as "name age", the form the tests compare.
            /// </summary>
            private void Person(string name, int age)
            {
                Ran.Enqueue(name + " " + age);
            }
        }
    }
}
