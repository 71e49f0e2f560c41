/*
 * Exercises the event hooks and per-variant bookkeeping of a data-driven run through a nested
 * DrivenTest subclass whose Throwing method takes the values 1, 2 and 3 and throws on whichever
 * variant runs first. Each test builds a fresh EventTest with the MSTest context and calls RunTest
 * with a lambda that starts the invocation. It then inspects the returned exception, the Ran
 * queue, the recorded Variants or the validation contexts captured inside each variant. Multiplier
 * feeds the StartDataDrivenTest override, so one test can check that parameters returned by that
 * hook are the ones the variants receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Test.Validation;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.Test.DataDriven.Tests
{
    [TestClass]
    public class EventTests
    {
        public TestContext TestContext { get; set; }

        [TestMethod]
        public void ExceptionPredicateDecidesWhetherTheRestRun()
        {
            // A predicate that rejects every exception stops the run as soon as the first variant
            // throws, and the returned failure reports the abort with a 2/3 error count.
            var stopping = new EventTest(TestContext);
            Exception failure = stopping.RunTest(() => stopping.InvokeThrowing(exception => false));

            Assert.AreEqual(1, stopping.Ran.Count);
            StringAssert.Contains(failure.Message, "Error:  2/3");
            StringAssert.Contains(failure.Message, "aborted");

            // Accepting the exception whose message is "first" lets the other two variants run,
            // yet RunTest still returns a failure because that one variant failed.
            var going = new EventTest(TestContext);
            Assert.IsNotNull(going.RunTest(() => going.InvokeThrowing(exception => exception.Message == "first")));
            Assert.AreEqual(3, going.Ran.Count);
        }

        [TestMethod]
        public void EventsFireForEachVariantAndStartCanReplaceParameters()
        {
            // With Multiplier 10 the StartDataDrivenTest override turns the values 1, 2 and 3 into
            // 10, 20 and 30, as the Ran assertion below checks.
            var test = new EventTest(TestContext) { Multiplier = 10 };
            var events = new List<string>();
            test.Invoking += (sender, args) => events.Add("invoking " + args.InvocationParameters[0]);
            test.Invoked += (sender, args) => events.Add("invoked " + args.InvocationParameters[0]);
            test.InvocationExceptionOccurred += (sender, args) => events.Add("exception " + args.Exception.Message);

            // A null predicate lets every variant run; only the first one throws, so one exception
            // event is expected beside three invoking and three invoked events.
            test.RunTest(() => test.InvokeThrowing(null));

            CollectionAssert.AreEquivalent(new[] { "10", "20", "30" }, test.Ran.ToArray());
            Assert.AreEqual(3, events.Count(e => e.StartsWith("invoking ")));
            Assert.AreEqual(3, events.Count(e => e.StartsWith("invoked ")));
            CollectionAssert.Contains(events, "exception first");
            Assert.AreEqual(1, events.Count(e => e.StartsWith("exception ")));

            // Setting an exception on the variant's execution information from an Invoking handler
            // skips that variant: value 2 never reaches Throwing, and its variant is reported
            // Failed with that exception.
            var skipping = new EventTest(TestContext);
            skipping.Invoking += (sender, args) =>
            {
                if (args.InvocationParameters[0].Equals(2))
                {
                    args.VariantExecutionInformation.Exception = new InvalidOperationException("skipped");
                }
            };
            skipping.RunTest(() => skipping.InvokeFullByName("Throwing"));
            CollectionAssert.AreEquivalent(new[] { "1", "3" }, skipping.Ran.ToArray());
            Assert.AreEqual(TestOutcome.Failed, skipping.Variants.Single(v => v.Exception != null && v.Exception.Message == "skipped").TestResult.Outcome);
        }

        [TestMethod]
        public void InvokeFullReportsEachVariant()
        {
            var test = new EventTest(TestContext);
            test.RunTest(() => test.InvokeFullByName("Throwing"));

            // Whichever variant runs first throws, so exactly one variant carries an exception and
            // the other two pass; VariationData holds each variant's single parameter value.
            var first = test.Variants.Single(v => v.Exception != null);
            Assert.AreEqual("first", first.Exception.Message);
            Assert.AreEqual(TestOutcome.Failed, first.TestResult.Outcome);
            Assert.AreEqual(2, test.Variants.Count(v => v.TestResult.Outcome == TestOutcome.Passed));
            CollectionAssert.AreEquivalent(new object[] { 1, 2, 3 }, test.Variants.Select(v => v.VariationData.Single()).ToArray());
        }

        [TestMethod]
        public void SubResultsRollUpIntoTheVariant()
        {
            // WithSubResults adds one passing and one failing sub-result, and the failure rolls up
            // so the popped result is Failed and the run reports one failed variant of one.
            var test = new EventTest(TestContext);
            Exception failure = test.RunTest(() => test.InvokeWithSubResults(false));

            StringAssert.Contains(failure.Message, "Failed:  1/1");
            Assert.AreEqual(TestOutcome.Failed, test.Popped.Outcome);

            var passing = new EventTest(TestContext);
            Assert.IsNull(passing.RunTest(() => passing.InvokeWithSubResults(true)));
            Assert.AreEqual(TestOutcome.Passed, passing.Popped.Outcome);
        }

        [TestMethod]
        public void EachVariantRunsInItsOwnValidationContext()
        {
            var test = new EventTest(TestContext);
            ValidationContext before = ValidationEngine.Instance.CurrentContext;
            ValidationContext testContext = null;
            ValidationContext afterInvoke = null;
            // The lambda runs in the test's own context, and Invoke must restore that context when
            // it returns even though each variant runs in a fresh one.
            test.RunTest(() =>
            {
                testContext = ValidationEngine.Instance.CurrentContext;
                test.InvokeThrowing(null);
                afterInvoke = ValidationEngine.Instance.CurrentContext;
            });

            Assert.AreSame(testContext, afterInvoke);
            // Three variants give three distinct contexts, none of them the test's, each named
            // starting with "Run variant".
            Assert.AreEqual(3, test.Contexts.Distinct().Count());
            Assert.IsFalse(test.Contexts.Contains(testContext));
            Assert.IsTrue(test.Contexts.All(c => c.Name.StartsWith("Run variant")));
            Assert.AreSame(before, ValidationEngine.Instance.CurrentContext, "cleanup pops the test's context");

            // Popping the test's own context from the body makes cleanup fail with an
            // AssertFailedException about a null validation context.
            var popping = new EventTest(TestContext);
            Exception failure = popping.RunTest(() => ValidationEngine.Instance.PopContext());
            Assert.IsInstanceOfType(failure, typeof(AssertFailedException));
            StringAssert.Contains(failure.Message, "validation context evaluates to null");
        }

        private class EventTest : DrivenTest
        {
            public EventTest(TestContext context)
                : base(context)
            {
            }

            /// <summary>
            /// Factor applied by StartDataDrivenTest; the default 1 leaves the values unchanged.
            /// </summary>
            public int Multiplier { get; set; } = 1;

            /// <summary>
            /// Validation context that was current in each call of Throwing, in call order.
            /// </summary>
            public List<ValidationContext> Contexts { get; } = new List<ValidationContext>();

            /// <summary>
            /// Result returned by PopSubResult in WithSubResults; it stays null until that method
            /// runs.
            /// </summary>
            public Microsoft.VisualStudio.TestTools.Common.TestResult Popped { get; private set; }

            public void InvokeThrowing(Predicate<Exception> onException)
            {
                // Throwing is found by name; the tests pass a null predicate to let every variant
                // run.
                Invoke("Throwing", onException);
            }

            public void InvokeWithSubResults(bool passed)
            {
                // An empty constraint array keeps every value, and CreateData(passed) gives
                // exactly one variant.
                Invoke<bool>(WithSubResults, CreateData(passed), new Constraint[0]);
            }

            /// <summary>
            /// Returns a one-element list holding the first value times Multiplier, so 2 with
            /// Multiplier 10 becomes 20.
            /// </summary>
            protected override IList<object> StartDataDrivenTest(IList<object> startWith)
            {
                return new List<object> { (int)startWith[0] * Multiplier };
            }

            private void Throwing([AllValueSet(1, 2, 3)] int value)
            {
                Ran.Enqueue(value.ToString());
                Contexts.Add(ValidationEngine.Instance.CurrentContext);
                // Ran already holds this call's entry, so only the first call of the run throws,
                // whatever its value.
                if (Ran.Count == 1)
                {
                    throw new InvalidOperationException("first");
                }
            }

            private void WithSubResults(bool passed)
            {
                // Sub-results are gathered until PopSubResult returns their combined result; one
                // false sub-result makes that result Failed.
                PushSubResult();
                AddSubResult(true, "fine");
                AddSubResult(passed, "checked");
                Popped = PopSubResult();
            }
        }
    }
}
