/*
 * Checks where console, error and trace output goes while a data-driven test runs. RecordConsole
 * installs a RecordingWriter around the console for the whole assembly, so the test can compare
 * what reached the console during RunTest with what reached it afterwards. Output written inside a
 * variant must land on that variant's TestResult and never reach the console. Output written
 * outside variants is held back and reaches the console only once RunTest ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class OutputCaptureTests
    {
        private static RecordingWriter console;

        public TestContext TestContext { get; set; }

        /// <summary>Records what reaches the console, before any data-driven test captures it.</summary>
        [AssemblyInitialize]
        public static void RecordConsole(TestContext context)
        {
            console = new RecordingWriter(Console.Out);
            Console.SetOut(console);
        }

        [TestMethod]
        public void VariantOutputLandsOnItsResultAndTheRestReachesTheConsoleAtTheEnd()
        {
            var test = new OutputTest(TestContext);
            // The recorder is shared by the assembly, so only text after this offset belongs to
            // this test.
            int start = console.Text.Length;
            string beforeEnd = null;

            test.RunTest(() =>
            {
                Console.WriteLine("outside variants");
                test.InvokeFullByName("Writing");
                // Taken while still inside RunTest, before held output is released.
                beforeEnd = console.Text.Substring(start);
            });

            string atEnd = console.Text.Substring(start);
            Assert.IsFalse(beforeEnd.Contains("outside variants"), "held until the test ends");
            StringAssert.Contains(atEnd, "outside variants");
            Assert.IsFalse(atEnd.Contains("inside variant"));

            // AllValueSet(5) gives a single variant, whose result carries the stdout, stderr and
            // trace text written in Writing.
            var result = test.Variants.Single().TestResult;
            StringAssert.Contains(result.StdOut, ">inside variant 5");
            StringAssert.Contains(result.StdErr, "error in variant 5");
            StringAssert.Contains(result.DebugTrace, "traced in variant 5");
        }

        private class OutputTest : DrivenTest
        {
            public OutputTest(TestContext context)
                : base(context)
            {
            }

            private void Writing([AllValueSet(5)] int value)
            {
                // A separate single-character write checks that it is captured together with the
                // line that follows.
                Console.Write('>');
                Console.WriteLine("inside variant " + value);
                Console.Error.WriteLine("error in variant " + value);
                Trace.WriteLine("traced in variant " + value);
            }
        }

        /// <summary>
        /// Forwards each write to the wrapped writer while keeping a copy; the base TextWriter
        /// routes its other overloads, such as WriteLine, through these two overrides.
        /// </summary>
        private sealed class RecordingWriter : TextWriter
        {
            private readonly TextWriter inner;
            private readonly StringBuilder text = new StringBuilder();

            public RecordingWriter(TextWriter inner)
            {
                this.inner = inner;
            }

            public override Encoding Encoding
            {
                get { return inner.Encoding; }
            }

            public string Text
            {
                get
                {
                    // The lock keeps a read from seeing a half-appended value while other threads
                    // write.
                    lock (text)
                    {
                        return text.ToString();
                    }
                }
            }

            public override void Write(char value)
            {
                lock (text)
                {
                    text.Append(value);
                }

                // Forwarding happens outside the lock, so a slow inner writer does not hold up
                // readers of Text.
                inner.Write(value);
            }

            public override void Write(string value)
            {
                lock (text)
                {
                    text.Append(value);
                }

                inner.Write(value);
            }
        }
    }
}
