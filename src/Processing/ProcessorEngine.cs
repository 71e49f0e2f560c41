/*
 * Discovers and runs the data-driven processing for one test method. The constructor reads the
 * method's attributes, then each parameter's, and runs any [DataDrivenProcessor] method an
 * attribute offers. It collects parameter data, rows and processors from those calls and queues
 * the processors. Invoke takes them in queue order: each subscribes to this engine's events, the
 * data is expanded into variant rows, starting events fire, the variants run, finished events fire
 * and the results are gathered. A failure reported by a processor event is rethrown as a
 * CombinatorialProcessingException wrapping the original exception.
 */
namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Test.DataDriven.Processing.Processors;
    using Microsoft.Test.MaDLybZ;
    using Microsoft.VisualStudio.TestTools.Common;

    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "No unmanaged resources or dispose patterns necessary")]
    public sealed class ProcessorEngine : ProcessorEvents, IDisposable
    {
        /// <summary>
        /// Processors run in queue order. The head is either the first processor that replaces the
        /// default or a DefaultProcessor.
        /// </summary>
        private Queue<Processor> engines;
        private MethodInfo method;
        /// <summary>
        /// Parameter data and rows found during attribute discovery. They are created in FillQueue
        /// and merged into each expansion.
        /// </summary>
        private List<ParameterData> parameters;
        private CompoundCollection<object> rows;
        /// <summary>
        /// The master seed drives expansion and the DefaultProcessor; dataSeed is handed only to
        /// attribute discovery.
        /// </summary>
        private Seed seed;
        private Seed dataSeed;
        private object target;

        public ProcessorEngine(object target, MethodInfo method, Seed masterSeed, Seed dataSeed, params ProcessorEventSink[] additionalProcessors)
        {
            this.target = target;
            this.method = method;
            this.seed = masterSeed;
            this.dataSeed = dataSeed;
            engines = new Queue<Processor>();
            // Discovery happens in the constructor, so attribute processor methods run before
            // Invoke is called.
            FillQueue(additionalProcessors);
        }

        public Processor Current
        {
            // Peek throws InvalidOperationException on an empty queue, so this works only while
            // Invoke is still going through processors.
            get { return engines.Peek(); }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            ClearAllDelegates();
        }

        public IEnumerable<VariantExecutionInformation> Invoke(
            CompoundCollection<object> rowData,
            IEnumerable<ParameterData> parameterData,
            Predicate<Exception> onException,
            Type combinatorialCollectionType,
            int order,
            params Delegate[] constraints)
        {
            List<VariantExecutionInformation> testResults = new List<VariantExecutionInformation>();
            // The predicate handler is subscribed before the loop and removed after it. During
            // every processor's pass, VariantExceptionOccurred sets Continue from onException.
            HandleExceptionPredicate predicate = null;

            if (onException != null)
            {
                predicate = new HandleExceptionPredicate(this, onException);
            }
            
            // The queue is drained, so a second Invoke finds it empty and returns an empty list.
            while (engines.Count > 0)
            {
                // The processor subscribes before expansion, so any handlers it adds are in place
                // for this pass's expansion events.
                this.Current.SinkEvents(this);
                // Data is expanded afresh for each processor, starting from the same rowData,
                // parameter data and master seed.
                CompoundCollection<object> variantData = ExpandCombinatorials(rowData, parameterData != null ? parameterData.ToList() : null, combinatorialCollectionType, seed, order, constraints);
                StartingInvocationEventArgs startingInvocation = this.GenerateStartingInvocationEventArgs(variantData);

                ProcessorEventExceptionDetail details = FireStartingInvocation(startingInvocation);
                if (details != null)
                {
                    // A failed starting event marks all variants aborted with an Error outcome. It
                    // uses the processor's own message when one was given and the exception
                    // message otherwise. This happens before ProcessException throws.
                    startingInvocation.AbortVariants(TestOutcome.Error, details.Exception, string.IsNullOrEmpty(details.ProcessorSpecifiedErrorMessage) ? details.Exception.Message : details.ProcessorSpecifiedErrorMessage);
                }

                ProcessException(details);

                FinishedInvocationEventArgs finishedInvocation = this.InvokeVariants(startingInvocation);
                details = FireFinishedInvocation(finishedInvocation);

                ProcessException(details);

                testResults.AddRange(finishedInvocation.ExecutionInformation);

                // Dequeuing waits until the pass is done, so Current refers to the running
                // processor throughout. RemoveSink is then called on it.
                Processor engine = this.engines.Dequeue();
                engine.RemoveSink();
            }

            if (predicate != null)
            {
                predicate.Remove(this);
            }

            return testResults;
        }

        private void DiscoverData(ProcessorDiscoveryEventArgs processor)
        {
            // Null means the attribute offered no discovery method, so there is nothing to merge.
            if (processor != null)
            {
                if (processor.Parameters.Count > 0)
                {
                    // Discovered parameter data is merged into the engine's list and rows are
                    // appended, for use by every later expansion.
                    parameters.MergeParameterData(processor.Parameters);
                }

                if (processor.Rows.Count > 0)
                {
                    processor.Rows.ForEach((row) => rows.Add(row));
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is wrapped in a generic type for cleanup sake")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This is wrapped in a generic type for cleanup sake")]
        private CompoundCollection<object> ExpandCombinatorials(CompoundCollection<object> rowData, IList<ParameterData> parameterData, Type combinatorialCollectionType, Seed masterSeed, int order, IEnumerable<Delegate> constraints)
        {
            PreExpansionEventArgs preExpansionArgs = new PreExpansionEventArgs(parameterData, rowData, this.target, this.method, masterSeed, combinatorialCollectionType, constraints);
            // Handlers of the expanding event receive these args. The parameters, rows, order,
            // seed, collection type and constraints read back from them afterwards are the ones
            // used.
            preExpansionArgs.Order = order;

            if (this.parameters != null)
            {
                preExpansionArgs.Parameters.MergeParameterData(this.parameters);
            }

            if (preExpansionArgs.Parameters.Count > 0)
            {
                preExpansionArgs.Parameters.SortByParameters(this.method);
            }
            
            if (this.rows != null)
            {
                this.rows.ForEach(row => preExpansionArgs.Rows.Add(row));
            }
            
            ProcessorEventExceptionDetail details = FireExpandingCombinatorials(preExpansionArgs);
            ProcessException(details);

            // Values and schema are built after the event, so they reflect whatever its handlers
            // left in the args.
            IList<ExpandedValueCollection> values = ExtensionMethods.CreateExpandedParameterValues(preExpansionArgs.Parameters);

            ////Creates a naked schema table based on the types stored in the expandedValues
            ////The columns accurately describe the data to be stored, but the values are all null
            DataTable testSchema = preExpansionArgs.Parameters.CreateTestSchema();
            PostExpansionEventArgs postExpansionArgs = null;

            try
            {
                ////Creates the actual collection that stores the data
                CombinationCollection expandedValues = (CombinationCollection)Activator.CreateInstance(preExpansionArgs.CombinatorialCollectionType, preExpansionArgs.Seed, values.Count < preExpansionArgs.Order ? values.Count : preExpansionArgs.Order, values, testSchema, preExpansionArgs.Constraints);
                postExpansionArgs = new PostExpansionEventArgs(expandedValues, preExpansionArgs.Rows, this.target, this.method);
                details = FireExpandedCombinatorials(postExpansionArgs);
                ProcessException(details);
            }
            catch
            {
                // The schema is disposed only when construction or the expanded event fails; on
                // success it stays with the collection.
                testSchema.Dispose();
                throw;
            }

            if (postExpansionArgs == null)
            {
                return null;
            }

            // The post-expansion args combine the expanded collection and the rows into the final
            // variant data.
            return postExpansionArgs.MergeData();
        }

        private void FillQueue(IEnumerable<ProcessorEventSink> additionalProcessors)
        {
            // The discovery stores are created first because each attribute's discovery writes
            // into them.
            this.parameters = new List<ParameterData>();
            this.rows = new CompoundCollection<object>();
            List<ProcessorEventSink> foundEngines = new List<ProcessorEventSink>();
            List<EventHandler<FinishedDiscoveryEventArgs>> eventHandlers = new List<EventHandler<FinishedDiscoveryEventArgs>>();
            foundEngines.AddRange(additionalProcessors);

            // Method attributes, including inherited ones, are processed before parameter
            // attributes, which are read without inheritance.
            IEnumerable<Attribute> attributes = this.method.GetCustomAttributes(true).Cast<Attribute>();

            IEnumerable<EventHandler<FinishedDiscoveryEventArgs>> handlers = ProcessAttributes(attributes, null, foundEngines);
            if (handlers != null)
            {
                eventHandlers.AddRange(handlers);
            }

            foreach (ParameterInfo parameter in this.method.GetParameters())
            {
                attributes = parameter.GetCustomAttributes(false).Cast<Attribute>();

                handlers = ProcessAttributes(attributes, parameter, foundEngines);
                if (handlers != null)
                {
                    eventHandlers.AddRange(handlers);
                }
            }

            Processor toAdd = null;
            List<Processor> nonDefaults = new List<Processor>();

            // Finished-discovery callbacks run only after every attribute has been processed. They
            // all share one args object holding the found processors, parameters and rows.
            if (eventHandlers.Count > 0)
            {
                FinishedDiscoveryEventArgs eventArgs = new FinishedDiscoveryEventArgs(foundEngines, this.parameters, this.rows, this.target, this.method);

                foreach (EventHandler<FinishedDiscoveryEventArgs> discoveryEvent in eventHandlers)
                {
                    discoveryEvent(this, eventArgs);
                }
            }

            foreach (ProcessorEventSink foundEngine in foundEngines)
            {
                Processor engine = foundEngine as Processor;

                if (engine != null)
                {
                    // Only the first processor that replaces the default takes the head of the
                    // queue. Any later one is queued with the others in found order: found A, B
                    // (replacing), C (replacing) gives B, A, C.
                    if (toAdd == null && engine.ReplacesDefault)
                    {
                        toAdd = engine;
                    }
                    else
                    {
                        nonDefaults.Add(engine);
                    }
                }
                else
                {
                    // Sinks that are not processors subscribe to this engine's events at once and
                    // are never queued.
                    foundEngine.SinkEvents(this);
                }
            }

            // With no replacing processor, a DefaultProcessor on the master seed runs first.
            this.engines.Enqueue(toAdd == null ? new DefaultProcessor(this.seed) : toAdd);

            nonDefaults.ForEach((engine) =>
            {
                this.engines.Enqueue(engine);
            });
        }

        private DiscoverDataDrivenProcessor FindProcessor(Attribute attribute)
        {
            DiscoverDataDrivenProcessor processor = null;
            // The first public method of the attribute type marked [DataDrivenProcessor] is used.
            // Extension methods for the type are searched only when there is none.
            MethodInfo discoverer = ProcessMethods(attribute.GetType().GetMethods());

            if (discoverer == null)
            {
                discoverer = ProcessMethods(attribute.GetType().FindExtensionMethods());
            }

            if (discoverer != null)
            {
                try
                {
                    // With throwOnBindFailure false, a signature that cannot bind yields null
                    // instead of throwing, and that null is turned into an exception below.
                    // Binding to the attribute makes it the target, or the first argument when the
                    // method is an extension method.
                    processor = (DiscoverDataDrivenProcessor)Delegate.CreateDelegate(typeof(DiscoverDataDrivenProcessor), attribute, discoverer, false);
                }
                catch (Exception ex)
                {
                    throw new CombinatorialProcessingException(
                        string.Format(CultureInfo.InvariantCulture, ErrorMessages.ProcessorDiscoveryMethodThrewAnException, attribute.GetType().Name, this.target.GetType().Name, this.method.Name, ex.Message),
                        ex);
                }

                if (processor == null)
                {
                    throw new CombinatorialProcessingException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ErrorMessages.ProcessorDiscoveryMethodThrewAnException,
                            attribute.GetType().Name,
                            this.target.GetType().Name,
                            this.method.Name,
                            typeof(DiscoverDataDrivenProcessor).Name,
                            discoverer.DeclaringType.Name,
                            discoverer.Name));
                }
            }

            // Null means the attribute has no processor method, and discovery ignores it.
            return processor;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This type has no direct unmanaged resources")]
        private StartingInvocationEventArgs GenerateStartingInvocationEventArgs(CompoundCollection<object> variantData)
        {
            List<TestResult> variantResults = new List<TestResult>(variantData.Count);
            // Creates one pending result per variant row, from the current processor and the
            // current test result context, so result i pairs with row i. Six rows give six pending
            // results.
            for (int i = 0; i < variantData.Count; i++)
            {
                TestResult result = this.Current.GenerateVariantResult(ResultsManagement.TestResultContext.CurrentContext.CurrentResult);
                result.Outcome = TestOutcome.Pending;
                variantResults.Add(result);
            }

            return new StartingInvocationEventArgs(this.target, this.method, variantData, variantResults);
        }

        private FinishedInvocationEventArgs InvokeVariants(StartingInvocationEventArgs startingInvocation)
        {
            InvocationEngine invokingMethod = this.Current.CreateInvocationEngine(this, startingInvocation);
            FinishedInvocationEventArgs endingInvocation;
            

            // Aborted variants are not invoked; finished args are built from the starting args, so
            // the aborted results still reach the finished event.
            if (!startingInvocation.Aborted)
            {
                try
                {
                    endingInvocation = invokingMethod.InvokeVariants();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                endingInvocation = new FinishedInvocationEventArgs(startingInvocation);
            }

            return endingInvocation;
        }

        private ProcessorDiscoveryEventArgs ProcessAttribute(Attribute attribute, ParameterInfo parameter)
        {
            ProcessorDiscoveryEventArgs processorDiscovery = null;

            DiscoverDataDrivenProcessor discoverer = FindProcessor(attribute);
            if (discoverer != null)
            {
                // Each discovery gets its own args carrying the data seed. The parameter is null
                // for method-level attributes.
                processorDiscovery = new ProcessorDiscoveryEventArgs(this.target, this.method, parameter, attribute, this.dataSeed);
                discoverer(this, processorDiscovery);
            }

            return processorDiscovery;
        }

        private IEnumerable<EventHandler<FinishedDiscoveryEventArgs>> ProcessAttributes(IEnumerable<Attribute> attributes, ParameterInfo parameterInfo, IList<ProcessorEventSink> foundEngines)
        {
            List<EventHandler<FinishedDiscoveryEventArgs>> eventHandlers = new List<EventHandler<FinishedDiscoveryEventArgs>>();
            
            if (attributes != null)
            {
                foreach (Attribute attribute in attributes)
                {
                    ProcessorDiscoveryEventArgs processorDiscovery = this.ProcessAttribute(attribute, parameterInfo);
                    this.ProcessFoundProcessor(foundEngines, processorDiscovery);
                    // Callbacks are collected here so they can run once all discovery is done.
                    if (processorDiscovery != null && processorDiscovery.FinishedDiscoveryCallback != null)
                    {
                        eventHandlers.Add(processorDiscovery.FinishedDiscoveryCallback);
                    }
                }
            }

            return eventHandlers;
        }

        private void ProcessFoundProcessor(IList<ProcessorEventSink> foundEngines, ProcessorDiscoveryEventArgs processor)
        {
            if (processor != null)
            {
                this.DiscoverData(processor);
                if (processor.Processor != null)
                {
                    foundEngines.Add(processor.Processor);
                }
            }
        }

        private static MethodInfo ProcessMethods(MethodInfo[] methods)
        {
            // Takes the first method marked with the attribute, including markings inherited from
            // overridden declarations.
            return methods.FirstOrDefault(methodInfo => methodInfo.GetCustomAttributes(typeof(DataDrivenProcessorAttribute), true).Length > 0);
        }

        private static void ProcessException(ProcessorEventExceptionDetail details)
        {
            // Null details means the event succeeded, and nothing is thrown.
            if (details != null)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    ErrorMessages.CombinatorialProcessingEventFailed,
                    details.Target != null ? details.Target.GetType().Name : "[null]",
                    details.EventSource,
                    details.Exception.Message);

                // A processor-specified message is formatted together with the standard message
                // rather than dropped.
                if (!string.IsNullOrEmpty(details.ProcessorSpecifiedErrorMessage))
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessages.CombinatorialProcessingEventFailedOverride, message, details.ProcessorSpecifiedErrorMessage);
                }

                throw new CombinatorialProcessingException(message, details.Exception);
            }
        }

        /// <summary>
        /// Plays the same role as ExceptionPredicateHandler, but subscribes in its constructor and
        /// must be given the source again to unsubscribe.
        /// </summary>
        private class HandleExceptionPredicate
        {
            private Predicate<Exception> eventSink;

            public HandleExceptionPredicate(ProcessorEvents eventSource, Predicate<Exception> sink)
            {
                this.eventSink = sink;
                eventSource.VariantExceptionOccurred += this.OnException;
            }

            public void Remove(ProcessorEvents eventSource)
            {
                eventSource.VariantExceptionOccurred -= this.OnException;
            }

            private void OnException(object sender, InvocationExceptionEventArgs args)
            {
                args.Continue = eventSink(args.Exception);
            }
        }
    }
}
