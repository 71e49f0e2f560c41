using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;
using Microsoft.Test.DataDriven.ResultsManagement;
using Microsoft.Test.Extensions;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestResult = Microsoft.VisualStudio.TestTools.Common.TestResult;

namespace Microsoft.Test.DataDriven {
    /// <summary>Contains extension methods to allow greater usability of the framework. These methods are usually simple starters on something much more complex.</summary>
    public static class ExtensionMethods {
        /// <summary>Defines the processor that expands data from a <see cref="FactorySetAttribute"/>.</summary>
        /// <param name="myAttribute">The <see cref="FactorySetAttribute"/> to process. Cannot be null.</param>
        /// <param name="sender">The contextual object that invoked the processor.</param>
        /// <param name="args">Information about the <see cref="ParameterData"/> being processed. Cannot be null.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="myAttribute"/> is null.-or-Thrown when <paramref name="args"/> is null.</exception>
        [DataDrivenProcessor]
        public static void ProcessFactorySet(this FactorySetAttribute myAttribute, Object sender, ProcessorDiscoveryEventArgs args) {
            if(myAttribute == null) {
                throw new ArgumentNullException("myAttribute");
            }

            if(args == null) {
                throw new ArgumentNullException("args");
            }

            ParameterData itemData;

            // The seed and declaring type come from the discovery arguments, which lets the
            // factory set be built from the same inputs each time.
            FactorySet methodCalls = myAttribute.CreateFactorySet(args.Seed, args.DeclaredOn);

            // The selectable set and the ParameterData are closed over the parameter's declared
            // type, so their element type matches the method signature.
            Type constructedSelectableSet = typeof(SelectableFactorySet<>).MakeGenericType(args.ParameterInfo.ParameterType);

            ISelectableData selectable = (ISelectableData)Activator.CreateInstance(constructedSelectableSet, methodCalls);

            Type constructedData = typeof(ParameterData<>).MakeGenericType(args.ParameterInfo.ParameterType);

            itemData = (ParameterData)Activator.CreateInstance(constructedData);
            itemData.AddSelectableData(selectable);

            args.Add(itemData);
        }
        /// <summary>Iterates through the first collection, enumerating each element against the second collection, running an action when both sides are able to fetch items. Iteration terminates on the first mismatch between collections.</summary>
        /// <typeparam name="TLeft">The element type of the left enumerable.</typeparam>
        /// <typeparam name="TRight">The element type of the right enumerable.</typeparam>
        /// <param name="left">The left side collection to iterate.</param>
        /// <param name="right">The right side collection to iterate.</param>
        /// <param name="comparer">The logic used to compare elements in both enumerables.</param>
        /// <returns>
        /// If both enumerators finish at the same time (that is, the exact same number of elements was in both collections) and every queried element comparison returned true, <c>true</c>.
        /// Otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="left"/> is null.-or-Thrown when <paramref name="right"/> is null.-or-Thrown when <paramref name="comparer"/> is null.</exception>
        public static Boolean CompareSorted<TLeft, TRight>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TRight, bool> comparer) {
            if(left == null) {
                throw new ArgumentNullException("left");
            }

            if(right == null) {
                throw new ArgumentNullException("right");
            }

            if(comparer == null) {
                throw new ArgumentNullException("comparer");
            }

            bool isEqual;
            bool hasCurrent;

            // The enumerators are disposed before the result is returned, so an iterator's finally
            // block runs even when the comparison stops early.
            IEnumerator<TLeft> leftEnumerator = left.GetEnumerator();
            IEnumerator<TRight> rightEnumerator = right.GetEnumerator();

            // short-circuit evaluation; getting the enumerators also starts enumerating them,
            // and hence is necessary to perform prior to the comparer Invoke
            isEqual = (hasCurrent = leftEnumerator.MoveNext()) == rightEnumerator.MoveNext();

            // The loop runs only while both sides agree and the left side still produced an
            // element; because the earlier line proved both MoveNext results equal, true here
            // means both enumerators hold a current element. Example: left {1,2} and right {1,2,3}
            // match twice, then MoveNext gives false and true, so the method returns false.
            while(isEqual
                  && hasCurrent) {
                isEqual = comparer(leftEnumerator.Current, rightEnumerator.Current);

                // After a failed comparison the enumerators are not advanced, so the loop ends
                // with isEqual false.
                if(isEqual) { // If the jump fails, we shouldn't step through the enumerators.
                    // Both MoveNext calls always run, so the two enumerators stay in step; the
                    // result is true only when both advanced or both ended together.
                    isEqual = (hasCurrent = leftEnumerator.MoveNext()) == rightEnumerator.MoveNext();
                }
            }

            leftEnumerator.Dispose();
            rightEnumerator.Dispose();
            return isEqual;
        }
        /// <summary>Finds a common base interface of the types of items contained in the collection.</summary>
        /// <typeparam name="T">The type of data stored in the collection.</typeparam>
        /// <param name="collection">The collection from which to pull a type.</param>
        /// <returns>The common, most derived, ancestor of the types of items contained in <paramref name="collection"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="collection"/> is null.</exception>
        public static Type FindMostCommonAncestor<T>(this IEnumerable<T> collection) {
            if(collection == null) {
                throw new ArgumentNullException("collection");
            }

            Type closestAncestor = null;

            // Null items are skipped, so an empty or all-null collection falls back to typeof(T).
            // Example: items typed string and null give string; a string and an int give Object.
            foreach(T item in collection) {
                if(item != null) {
                    if(closestAncestor == null) {
                        closestAncestor = item.GetType();
                    } else { // Don't try and compare with a null ancestor.
                        closestAncestor = FindMostCommonAncestor(closestAncestor, item.GetType());
                    }
                }
            }

            return (closestAncestor ?? typeof(T));
        }
        /// <summary>Finds a common base interface of the types of items contained in the collection.</summary>
        /// <param name="collection">The collection from which to pull a type.</param>
        /// <returns>The common, most derived, ancestor of the types of items contained in <paramref name="collection"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="collection"/> is null.</exception>
        public static Type FindMostCommonAncestor(this IEnumerable collection) {
            if(collection == null) {
                throw new ArgumentNullException("collection");
            }

            Type closestAncestor = null;

            foreach(object item in collection) {
                if(item != null) {
                    if(closestAncestor == null) {
                        closestAncestor = item.GetType();
                    } else { // Don't try and compare with a null ancestor.
                        closestAncestor = FindMostCommonAncestor(closestAncestor, item.GetType());
                    }
                }
            }

            // For an empty or all-null collection the fallback is Object, because a non-generic
            // sequence has no element type.
            return (closestAncestor ?? typeof(object));
        }
        /// <summary>Sends each value through an action.</summary>
        /// <typeparam name="T">The type of information being enumerated.</typeparam>
        /// <param name="enumerable">The source of information to pass to the <paramref name="action"/>.</param>
        /// <param name="action">The action to perform on each element of the <paramref name="enumerable"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="enumerable"/> is null.-or-Thrown when <paramref name="action"/> is null.</exception>
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action) {
            if(enumerable == null) {
                throw new ArgumentNullException("enumerable");
            }

            if(action == null) {
                throw new ArgumentNullException("action");
            }

            foreach(T toAction in enumerable) {
                action(toAction);
            }
        }
        /// <summary>Converts non-generic <see cref="ISelectableData"/> into type-safe data.</summary>
        /// <typeparam name="T">The target type for the <paramref name="selectableData"/>.</typeparam>
        /// <param name="selectableData">The <see cref="ISelectableData"/> to make type-safe.</param>
        /// <returns><paramref name="selectableData"/> as a a type-safe instance. If it was already type-safe, returns <paramref name="selectableData"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="selectableData"/> is null.</exception>
        public static ISelectableData<T> OfType<T>(this ISelectableData selectableData) {
            if(selectableData == null) {
                throw new ArgumentNullException("selectableData");
            }

            ISelectableData<T> toReturn = selectableData as ISelectableData<T>;

            if(toReturn == null) {
                toReturn = new TypedSelectableData<T>(selectableData);
            }

            return toReturn;
        }
        /// <summary>Generates a list of <see cref="NamedArgument">named parameters</see> with the parameter names from the <paramref name="method"/>.</summary>
        /// <param name="method">The method containing parameter names to associate to the constructed named parameters.</param>
        /// <param name="parameters">The collection of parameters to pair with their method parameter counterpart.</param>
        /// <returns>A list containing an equal number of elements as there are parameters, in which each value is associated to a method parameter name.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="method"/> is null.-or-Thrown when <paramref name="parameters"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="parameters"/> references more parameters than <paramref name="method"/> has parameter information for.</exception>
        public static IList<NamedArgument> GenerateNamedArgumentList(this MethodBase method, IEnumerable<Object> parameters) {
            if(method == null) {
                throw new ArgumentNullException("method");
            }

            return method.GenerateNamedArgumentList(
                (name, toResolve) => new NamedArgument(
                    name,
                    (toResolve != null) ? toResolve.ToString() : "[null]"),
                parameters);
        }
        
        /// <summary>Generates a list of <see cref="NamedArgument">named parameters</see> with the parameter names from the <paramref name="method"/>.</summary>
        /// <param name="method">The method containing parameter names to pair with the <paramref name="parameters"/>.</param>
        /// <param name="resolver">The logic for resolving a parameter value into a <see cref="NamedArgument"/>. Cannot be null.</param>
        /// <param name="parameters">The collection of parameters to pair with their method parameter counterpart.</param>
        /// <returns>A list containing an equal number of elements as there are parameters, in which each value is associated to a method parameter name.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="method"/> is null.-or-Thrown when <paramref name="resolver"/> is null.-or-Thrown when <paramref name="parameters"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="parameters"/> references more parameters than <paramref name="method"/> has parameter information for.</exception>
        public static IList<NamedArgument> GenerateNamedArgumentList(this MethodBase method, Func<string, object, NamedArgument> resolver, IEnumerable<Object> parameters) {
            if(method == null) {
                throw new ArgumentNullException("method");
            }

            if(resolver == null) {
                throw new ArgumentNullException("resolver");
            }

            if(parameters == null) {
                throw new ArgumentNullException("parameters");
            }

            ParameterInfo[] methodParameters = method.GetParameters();

            List<NamedArgument> paramNames = new List<NamedArgument>(methodParameters.Length);

            int paramIndex = 0;

            foreach(Object parameter in parameters) {
                if(paramIndex >= methodParameters.Length) {
                    throw new ArgumentOutOfRangeException("parameters");
                }

                // Values are paired with method parameters by position; fewer values than
                // parameters gives a shorter list, and more values throw.
                paramNames.Add(resolver(methodParameters[paramIndex++].Name, parameter));
            }

            return paramNames;
        }
        
        /// <summary>Creates a DataTable used to define a test case schema.</summary>
        /// <param name="fromMethod">The method to generate a test case schema from.</param>
        /// <returns>A <see cref="DataTable"/> that defines the schema of the data driven test case. Each column is indexed and defined by each parameter in <paramref name="fromMethod"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="fromMethod"/> is null.</exception>
        public static DataTable GenerateSchema(this MethodBase fromMethod) {
            if(fromMethod == null) {
                throw new ArgumentNullException("fromMethod");
            }

            DataTable schema = new DataTable("Test Case Schema");

            try {
                // The invariant locale keeps value formatting and comparison independent of the
                // machine's culture.
                schema.Locale = CultureInfo.InvariantCulture;

                DataColumn parameterColumn;

                foreach(ParameterInfo parameter in fromMethod.GetParameters()) {
                    parameterColumn = new DataColumn();

                    try {
                        parameterColumn.DataType = parameter.ParameterType;
                        parameterColumn.ColumnName = parameter.Name;
                    } catch {
                        // Only the column that failed is disposed here; the outer catch then
                        // disposes the table, which holds the columns already added.
                        parameterColumn.Dispose();

                        throw;
                    }

                    schema.Columns.Add(parameterColumn);
                }
            } catch {
                schema.Dispose();

                throw;
            }

            return schema;
        }
        /// <summary>Checks to see if an object is null, unable to inline the check meaning the stack may not be safe.</summary>
        /// <param name="toCheck">The object to perform a null check on.</param>
        /// <param name="objectName">The name of the object being checked. This value cannot be null and is not performed as a check.</param>
        [Obsolete("This method is obsolete because FxCop is stupid.")]
        public static void CheckIfArgumentIsNull(this Object toCheck, string objectName) {
            if(objectName == null) {
                throw new ArgumentNullException("objectName");
            }

            if(toCheck == null) {
                throw new ArgumentNullException(objectName);
            }
        }
        /// <summary>Sets the external parameter data reader for an instance of <see cref="ExternalParameterData{T}"/></summary>
        /// <param name="parameterData">The parameter data to find a property to set.</param>
        /// <param name="reader">The value to set the property to.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="parameterData"/> is null.</exception>
        /// <exception cref="NotSupportedException">Thrown when <paramref name="parameterData"/> is not assignable to an external parameter data type.</exception>
        public static void SetExternalParametersReader(this ParameterData parameterData, ExternalParametersReader reader) {
            if(parameterData == null) {
                throw new ArgumentNullException("parameterData");
            }

            // ParameterType decides the closed generic type, so a ParameterData whose runtime type
            // is not ExternalParameterData of that exact type throws NotSupportedException and the
            // reader is not set.
            if(typeof(ExternalParameterData<>).MakeGenericType(parameterData.ParameterType).IsInstanceOfType(parameterData)) {
                (typeof(ExternalParameterData<>).MakeGenericType(parameterData.ParameterType).GetProperty("Reader")).SetValue(parameterData, reader, null);

                return;
            }

            throw new NotSupportedException();
        }
        /// <summary>Generates the list of expanded parameter values from each parameter listed in <paramref name="parameters"/>.</summary>
        /// <param name="parameters">The collection of <see cref="ParameterData"/> to expand.</param>
        /// <returns>A list of each parameter layed out vertically in order of <see cref="ParameterData"/> in <paramref name="parameters"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="parameters"/> is null.</exception>
        public static IList<ExpandedValueCollection> CreateExpandedParameterValues(this IEnumerable<ParameterData> parameters) {
            if(parameters == null) {
                throw new ArgumentNullException("parameters");
            }

            List<ExpandedValueCollection> expandedParameterValues = new List<ExpandedValueCollection>();

            parameters.ForEach((parameter) => {
                // The expansion order follows the input order, one collection per parameter.
                expandedParameterValues.Add(parameter.ExpandValues());
            });

            return expandedParameterValues;
        }
        /// <summary>Creates a <see cref="DataTable"/> containing the layout of test cases outlined by <paramref name="parameters"/>.</summary>
        /// <param name="parameters">The parameters to generate a test schema for.</param>
        /// <returns>A <see cref="DataTable"/> that contains the structure of test cases that will be ran.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="parameters"/> is null.</exception>
        public static DataTable CreateTestSchema(this IEnumerable<ParameterData> parameters) {
            if(parameters == null) {
                throw new ArgumentNullException("parameters");
            }

            DataTable schema = new DataTable("Test Case Schema");

            try {
                schema.Locale = CultureInfo.InvariantCulture;

                DataColumn parameterColumn;
                Type columnType;

                foreach(ParameterData parameter in parameters) {
                    parameterColumn = new DataColumn();
                    columnType = parameter.ParameterType;

                    // A Nullable<T> parameter is stored as a column of T that allows DBNull,
                    // because DataColumn accepts underlying types rather than Nullable<T>.
                    // Example: int? becomes an Int32 column that accepts DBNull.
                    if(parameter.ParameterType.IsGenericType && parameter.ParameterType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                        parameterColumn.AllowDBNull = true;
                        columnType = Nullable.GetUnderlyingType(parameter.ParameterType);
                    }

                    parameterColumn.DataType = columnType;
                    parameterColumn.ColumnName = parameter.Name;

                    // A duplicate or empty parameter name makes Columns.Add throw, and then the
                    // partly built table is disposed below.
                    schema.Columns.Add(parameterColumn);
                }
            } catch {
                schema.Dispose();

                throw;
            }

            return schema;
        }
        /// <summary>Merges each parameter from <paramref name="mergeWith"/> into <paramref name="addTo"/>, searching by name for previous parameters in <paramref name="addTo"/>.</summary>
        /// <param name="addTo">The enumerable to combine</param>
        /// <param name="mergeWith">The parameters to merge into <paramref name="addTo"/>. Cannot be null.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="addTo"/> is null.-or-Thrown when <paramref name="mergeWith"/> is null.</exception>
        public static void MergeParameterData(this IList<ParameterData> addTo, IEnumerable<ParameterData> mergeWith) {
            if(addTo == null) {
                throw new ArgumentNullException("addTo");
            }

            if(mergeWith == null) {
                throw new ArgumentNullException("mergeWith");
            }

            foreach(ParameterData parameter in mergeWith) {
                addTo.MergeParameterData(parameter);
            }
        }
        /// <summary>Attempts to combine a ParameterData instance into a collection of ParameterData instances, searching by parameter name and combining it into an existing set of ParameterData instances.</summary>
        /// <param name="addTo">The location to search for a parameter with the specific name provided.</param>
        /// <param name="parameter">The ParameterData instance to merge into the addTo instance.</param>
        /// <returns>The instance of ParameterData that was added to or combined into in the addTo. Can be null.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="addTo"/> is null.-or-Thrown when <paramref name="parameter"/> is null.</exception>
        public static ParameterData MergeParameterData(this IList<ParameterData> addTo, ParameterData parameter) {
            if(addTo == null) {
                throw new ArgumentNullException("addTo");
            }

            if(parameter == null) {
                throw new ArgumentNullException("parameter");
            }

            // Unnamed entries never match, so a parameter with a null or empty name is always
            // appended and never combined.
            ParameterData addedInto = addTo.FirstOrDefault((existing) => !String.IsNullOrEmpty(existing.Name) && existing.Name == parameter.Name);

            if(addedInto == null) {
                addTo.Add(parameter);
            } else {
                ParameterData combined = addedInto.Combine(parameter);

                // Combine may return a new instance; if it does, the new instance replaces the old
                // one at the same index so the list order stays the same.
                if(!Object.ReferenceEquals(combined, addedInto)) {
                    int index = addTo.IndexOf(addedInto);

                    addTo.RemoveAt(index);
                    addTo.Insert(index, combined);

                    addedInto = combined;
                }
            }

            // addedInto is non-null on both paths, so the fallback to parameter is never used.
            return (addedInto ?? parameter);
        }
        /// <summary>Pares down a collection of ParameterData instances to a collection of concrete types.</summary>
        /// <param name="toFlatten">The collection to strip the ParameterData out of.</param>
        /// <returns>An IEnumerable of ParameterData, but without ParameterData where the type was ParameterData&lt;T&gt;.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="toFlatten"/> is null.</exception>
        public static IEnumerable<ParameterData> FlattenParameterData(this IEnumerable<ParameterData> toFlatten) {
            if(toFlatten == null) {
                throw new ArgumentNullException("toFlatten");
            }

            List<ParameterData> flattened = new List<ParameterData>();

            foreach(ParameterData addTo in toFlatten) {
                // Each item adds itself, or its concrete parts, to the shared list, so the output
                // keeps the input order.
                addTo.FlattenParameterData(flattened);
            }

            return flattened;
        }

        /// <summary>Rearranges the elements in a collection of <see cref="ParameterData"/> to be ordered by the method they must be compatible with.</summary>
        /// <param name="toOrder">The collection of <see cref="ParameterData"/> that contains its names.</param>
        /// <param name="method">The method that holds the order of parameters.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="toOrder"/> is null.-or- Thrown when <paramref name="method"/> is null.</exception>
        /// <remarks>If <paramref name="toOrder"/> contains any parameters without a name, then no reordering will be performed.</remarks>
        public static void SortByParameters(this IList<ParameterData> toOrder, MethodBase method) {
            if(toOrder == null) {
                throw new ArgumentNullException("toOrder");
            }

            if(method == null) {
                throw new ArgumentNullException("method");
            }

            ParameterInfo[] parameters = method.GetParameters();

            // With zero or one method parameter there is nothing to order, so the list is left as
            // it is.
            if(parameters.Length > 1) {
                // Sorting needs a name for every entry; a single unnamed entry leaves the whole
                // list unsorted.
                if(!toOrder.Any((parameter) => String.IsNullOrEmpty(parameter.Name))) {
                    // ToDictionary throws when two method parameters share a name. A data name
                    // that is not among the method's parameters throws KeyNotFoundException when
                    // orderedParameters is enumerated.
                    IDictionary<string, ParameterInfo> parameterLookup = parameters.ToDictionary((parameter) => parameter.Name);
                    // The elements are copied before Clear, because orderedParameters is lazy and
                    // would otherwise read from the emptied list.
                    List<ParameterData> dataParameters = new List<ParameterData>(toOrder);

                    IEnumerable<ParameterData> orderedParameters = dataParameters.OrderBy((parameter) => parameterLookup[parameter.Name].Position);

                    toOrder.Clear();
                    // AddRange on IList<ParameterData> resolves to an extension method that is not
                    // shown here.
                    toOrder.AddRange(orderedParameters);
                }
            }
        }
        /// <summary>Adds an inner result to an existing result and establish the results belonging to that inner result.</summary>
        /// <param name="addOn">The result to add the inner result to.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="addOn"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="addOn"/> does not support being an inner-result of a test result.</exception>
        /// <returns>The top-level result that was added to <paramref name="addOn"/>; the layer result that anything added to <paramref name="addOn"/> belongs to.</returns>
        public static TestResult AddInnerResult(this TestResult addOn) {
            if(addOn == null) {
                throw new ArgumentNullException("addOn");
            }

            TestResult newInnerResult;

            // The type is matched by its simple name, so only that type is cloned with a new
            // execution id under the same run and test. Any other TestResult gets a MockTestResult
            // as its inner result.
            if(addOn.GetType().Name == "UnitTestResult") {
                TestResultId newResultId = new TestResultId(addOn.Id.RunId, new TestExecId(Guid.NewGuid()), addOn.Test.ExecutionId, addOn.Test.Id);

                newInnerResult = Activator.CreateInstance(addOn.GetType(), newResultId, addOn.Test) as TestResult;
            } else {
                newInnerResult = new MockTestResult();
            }

            // The result type strings must be names of the enum behind m_resultType, because
            // OverrideResultType passes them to Enum.Parse, which throws on an unknown name.
            newInnerResult.OverrideResultType("DataDrivenDataRow");
            addOn.OverrideResultType("DataDrivenTest");
            // The parent is set to Pending so that ReflectInnerResults can later decide its
            // outcome from the inner results.
            addOn.Outcome = TestOutcome.Pending;

            addOn.AddInnerResult(newInnerResult);

            return newInnerResult;
        }
        /// <summary>Adds an existing result to another existing result as an inner result.</summary>
        /// <param name="addOn">The result to add the inner result to.</param>
        /// <param name="toAdd">The inner result to add to <paramref name="addOn"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="addOn"/> is null.-or-Thrown when <paramref name="toAdd"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="addOn"/> does not support being an inner-result of a test result.</exception>
        public static void AddInnerResult(this TestResult addOn, TestResult toAdd) {
            if(addOn == null) {
                throw new ArgumentNullException("addOn");
            }

            if(toAdd == null) {
                throw new ArgumentNullException("toAdd");
            }

            IEnumerable<TestResult> innerResults = addOn.GetInnerResults();

            IEnumerable<TestResult> resultToAdd = new TestResult[] {
                toAdd
            };

            if(innerResults == null) {
                addOn.SetInnerResults(resultToAdd);
            } else {
                // The existing inner results are kept in order and the new one is added last; the
                // sequence is turned into a new array inside SetInnerResults.
                addOn.SetInnerResults(innerResults.Concat(resultToAdd));
            }
        }

        /// <summary>Sets the DataRow of a test result.</summary>
        /// <param name="setOn">The result to set the data row on.</param>
        /// <param name="dataRowInfo">The description of what data is being used in the data row.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="setOn"/> is null.</exception>
        public static void SetDataRow(this TestResult setOn, string dataRowInfo) {
            if(setOn == null) {
                throw new ArgumentNullException("setOn");
            }

            FieldInfo dataRowField = setOn.GetType().GetField("m_dataRowInfo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if(dataRowField != null) {
                dataRowField.SetValue(setOn, dataRowInfo);
            }
        }
        /// <summary>Gets the DataRow of a test result.</summary>
        /// <param name="getOn">The result to fetch the DataRow from.</param>
        /// <returns>A <see cref="string"/> containing the data row definition.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="getOn"/> is null.</exception>
        public static string GetDataRow(this TestResult getOn) {
            if(getOn == null) {
                throw new ArgumentNullException("getOn");
            }

            string toReturn = null;

            FieldInfo dataRowField = getOn.GetType().GetField("m_dataRowInfo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if(dataRowField != null) {
                toReturn = (string)dataRowField.GetValue(getOn);
            }

            return toReturn;
        }

        /// <summary>Pulls out the inner results from a test result.</summary>
        /// <param name="getFrom">The test result to fetch the inner results from.</param>
        /// <returns>A list of inner results from the <paramref name="getFrom"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="getFrom"/> is null.</exception>
        public static IEnumerable<TestResult> GetInnerResults(this TestResult getFrom) {
            if(getFrom == null) {
                throw new ArgumentNullException("getFrom");
            }

            TestResult[] toReturn = null;

            FieldInfo innerResultsField = getFrom.GetType().GetField("m_innerResults", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if(innerResultsField != null) {
                // A missing field yields null, so callers must treat null as "no inner results"
                // rather than as an empty set.
                toReturn = (TestResult[])innerResultsField.GetValue(getFrom);
            }

            return toReturn;
        }
        /// <summary>Overrides the result type of a test result in a way that the runners can assume different things are going on.</summary>
        /// <param name="toOverride">The result to override the result type of.</param>
        /// <param name="newResultType">The new result type.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="toOverride"/> is null.-or-Thrown when <paramref name="newResultType"/> is null.</exception>
        public static void OverrideResultType(this TestResult toOverride, string newResultType) {
            if(toOverride == null) {
                throw new ArgumentNullException("toOverride");
            }

            if(newResultType == null) {
                throw new ArgumentNullException("newResultType");
            }

            // Unlike the other field lookups, this one searches only non-public fields. If the
            // field is missing, the call does nothing.
            FieldInfo resultType = toOverride.GetType().GetField("m_resultType", BindingFlags.Instance | BindingFlags.NonPublic);

            if(resultType != null) {
                object enumValue = Enum.Parse(resultType.FieldType, newResultType);
                resultType.SetValue(toOverride, enumValue);
            }
        }

        /// <summary>Reflects the outcome of a result based on the inner-results of the result.</summary>
        /// <param name="reflectOn">The result to reflect the outcome of.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reflectOn"/> is null.</exception>
        public static void ReflectInnerResults(this TestResult reflectOn) {
            if(reflectOn == null) {
                throw new ArgumentNullException("reflectOn");
            }

            IEnumerable<TestResult> innerResults = reflectOn.GetInnerResults();

            if(innerResults != null) {
                // Outcomes other than Pending or Passed are left unchanged; only those two are
                // replaced based on the inner results.
                if(reflectOn.Outcome == TestOutcome.Pending || reflectOn.Outcome == TestOutcome.Passed) {
                    if(reflectOn.Outcome == TestOutcome.Pending || reflectOn.Outcome == TestOutcome.Passed) {
                        // All returns true for an empty sequence, so a result with no inner
                        // results becomes Passed.
                        if(innerResults.All((result) => result.Outcome == TestOutcome.Passed)) {
                            reflectOn.Outcome = TestOutcome.Passed;
                            return;
                        }
                    }

                    // Failed takes precedence over Inconclusive, and Inconclusive over Error.
                    // Inner results that are only Pending, Aborted or similar lead to Error.
                    if(innerResults.Any((result) => result.Outcome == TestOutcome.Failed)) {
                        reflectOn.Outcome = TestOutcome.Failed;
                        return;
                    }

                    if(reflectOn.Outcome == TestOutcome.Pending || reflectOn.Outcome == TestOutcome.Passed) {
                        if(innerResults.Any((result) => result.Outcome == TestOutcome.Inconclusive)) {
                            reflectOn.Outcome = TestOutcome.Inconclusive;
                            return;
                        }
                    }

                    reflectOn.Outcome = TestOutcome.Error;
                }
            }
        }

        /// <summary>Gets the <see cref="TestResult"/> instance currently being used by the <paramref name="context"/>.</summary>
        /// <param name="context">The context to reflect and retrieve the test result from.</param>
        /// <returns>The instance of <see cref="TestResult"/> being used by <paramref name="context"/>.</returns>
        public static TestResult ReflectResult(this TestContext context) {
            TestResult toReturn = null;

            if(context != null) {
                FieldInfo resultFieldInfo = context.GetType().GetField("m_currentResult", BindingFlags.Instance | BindingFlags.NonPublic);

                if(resultFieldInfo != null
                    && typeof(TestResult).IsAssignableFrom(resultFieldInfo.FieldType)) {
                    toReturn = (TestResult)resultFieldInfo.GetValue(context);
                }
            }

            // If no result can be read from the context, a MockTestResult is returned in its
            // place, so callers never receive null.
            return (toReturn ?? new MockTestResult());
        }
        /// <summary>Sets the inner results of a test result.</summary>
        /// <param name="setOn">The result to set the inner results of.</param>
        /// <param name="setValue">The inner results to set the test result to.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="setOn"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="setOn"/> does not support being an inner-result of a test result.</exception>
        public static void SetInnerResults(this TestResult setOn, IEnumerable<TestResult> setValue) {
            if(setOn == null) {
                throw new ArgumentNullException("setOn");
            }

            FieldInfo innerResultsField = setOn.GetType().GetField("m_innerResults", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if(innerResultsField != null) {
                TestResult[] resultList = (setValue != null) ? setValue.ToArray() : new TestResult[0];

                // An empty set, or null, marks the result as NotDataDriven before the empty array
                // is stored.
                if(resultList.Length == 0) {
                    setOn.OverrideResultType("NotDataDriven");
                }

                innerResultsField.SetValue(setOn, resultList);
            } else {
                // AddInnerResult relies on this throw when the type has no m_innerResults field.
                throw new ArgumentException(ErrorMessages.TestResultDoesNotContainInnerResults);
            }
        }
        /// <summary>Sets the outcome, exception and error of each variant.</summary>
        /// <param name="executionData">The variant information to set the <see cref="VariantExecutionInformation.TestResult"/> of.</param>
        /// <param name="outcome">The outcome of the result.</param>
        /// <param name="exception">The exception explaining the failure. Can be null.</param>
        /// <param name="error">The textual error explaining the failure. Can be null.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="executionData"/> is null.</exception>
        public static void SetResult(this IEnumerable<VariantExecutionInformation> executionData, TestOutcome outcome, Exception exception, string error) {
            if(executionData == null) {
                throw new ArgumentNullException("executionData");
            }

            foreach(VariantExecutionInformation variant in executionData) {
                variant.Exception = exception;
                variant.Error = error;
                // The outcome is written to the TestResult before DetermineOutcome receives the
                // same outcome.
                variant.TestResult.Outcome = outcome;
                variant.DetermineOutcome(outcome);
            }
        }
        /// <summary>Gets the closest common ancestor of two types.</summary>
        /// <param name="myType">The type to get the most common ancestor of.</param>
        /// <param name="compareType">The other type to find the closest common ancestor between.</param>
        /// <returns>The closest common ancestor of <paramref name="myType"/> and <paramref name="compareType"/>. If no common ancestors could be found, <see cref="Object"/> is returned.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="myType"/> is null.</exception>        
        public static Type FindMostCommonAncestor(this Type myType, Type compareType) {
            if(myType == null) {
                throw new ArgumentNullException("myType");
            }

            Type closestType = myType;

            if(closestType != null // Just in case the lack of an ancestor
                && compareType != null) { // manages to trip up the -or- should preserve short-circuiting.
                // This terminates because every class chain ends at Object, which is assignable
                // from any type. Interfaces have a null BaseType, so they fall back to Object
                // instead of a shared interface. Example: List<int> and ArrayList walk up from
                // List<int> to Object, because their only shared class ancestor is Object.
                while(!closestType.IsAssignableFrom(compareType)) { // Either it doesn't land in compareType's assignability or when the result is null
                    closestType = closestType.BaseType ?? typeof(Object);
                } // It'll eventually end up at object, which defeats the previous assignment.
            }

            // closestType was checked non-null at entry, so this always returns closestType; the
            // remaining fallbacks are never reached.
            return (closestType ?? compareType ?? typeof(Object));
        }
        /// <summary>Finds any extension methods defined on a given type.</summary>
        /// <param name="myType">The type to find extension methods defined on.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="myType"/> is null.</exception>
        /// <returns>An array of extension methods containining <paramref name="myType"/> as the 'of' type.</returns>
        /// <remarks>This method should be used as least as possible, for it ranges over all assemblies loaded in the app domain looking for any and all extension methods, an expensive operation.</remarks>
        public static MethodInfo[] FindExtensionMethods(this Type myType) {
            if(myType == null) {
                throw new ArgumentNullException("myType");
            }

            List<MethodInfo> extensionMethods = new List<MethodInfo>();

            // We MUST find the extension methods defined in the loaded modules INSTEAD of the the functionality defined in this file,
            // otherwise it may not be applied correctly. This is likely because the extension methods might have been generated on
            // the fly from a manifest module that contains the definition for the extension methods.
            foreach(Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies()) {
                // Only assemblies marked with ExtensionAttribute are scanned, because the C#
                // compiler marks each assembly, class and method that declares extension methods.
                if(loadedAssembly.GetCustomAttributes(typeof(ExtensionAttribute), false).Length > 0) {
                    try {
                        foreach(Type loadedType in loadedAssembly.GetTypes()) {
                            if(loadedType.GetCustomAttributes(typeof(ExtensionAttribute), false).Length > 0) {
                                MethodInfo[] methods = loadedType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                                foreach(MethodInfo loadedMethod in methods) {
                                    if(loadedMethod.GetCustomAttributes(typeof(ExtensionAttribute), false).Length > 0) {
                                        ParameterInfo[] methodParameters = loadedMethod.GetParameters();

                                        if(methodParameters.Length > 0) {
                                            // Only an exact match or a class ancestor of the first
                                            // parameter counts; an interface, such as
                                            // IEnumerable<T>, is not matched by IsSubclassOf.
                                            if(myType == methodParameters[0].ParameterType || myType.IsSubclassOf(methodParameters[0].ParameterType)) {
                                                extensionMethods.Add(loadedMethod);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } catch(ReflectionTypeLoadException) {}
                }
            }

            return extensionMethods.ToArray();
        }
        /// <summary>Provides a general method that retrieves any data being consumed by the command. In short: all-purpose DB get</summary>
        /// <param name="command">The command to execute.</param>
        /// <returns>A DataSet containing all of the relevant data.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="command"/> is null.</exception>
        public static DataSet RetrieveData(this SqlCommand command) {
            if(command == null) {
                throw new ArgumentNullException("command");
            }

            DataSet retrievedData = new DataSet();

            try {
                retrievedData.Locale = CultureInfo.InvariantCulture;

                // The connection must be closed when this is called, because Open throws on an
                // open connection; it is opened and closed here, also when the fill fails.
                command.Connection.Open();

                using(SqlDataAdapter adapter = new SqlDataAdapter(command)) {
                    adapter.Fill(retrievedData);
                }

                command.Connection.Close();
            } catch {
                command.Connection.Close();
                retrievedData.Dispose();

                throw;
            }

            return retrievedData;
        }
        /// <summary>Copies the contents of <paramref name="table"/> into a compound collection.</summary>
        /// <param name="table">The data table to copy.</param>
        /// <param name="reader">The reader instance to use to determine what parameters exist and what names and types they contain.</param>
        /// <param name="rows">The output for copying <paramref name="table"/> to.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="table"/> is null.-or-Thrown when <paramref name="reader"/> is null.-or-Thrown when <paramref name="rows"/> is null.</exception>
        internal static void CopyToCompoundCollection(this DataTable table, IParameterColumnsReader reader, CompoundCollection<object> rows) {
            if(table == null) {
                throw new ArgumentNullException("table");
            }

            if(reader == null) {
                throw new ArgumentNullException("reader");
            }

            if(rows == null) {
                throw new ArgumentNullException("rows");
            }

            foreach(DataRow row in table.Rows) {
                List<object> rowElements = new List<object>();

                foreach(ParameterData parameter in reader.Parameters) {
                    // ColumnIndexes must contain every parameter in reader.Parameters, and each
                    // row's values follow the order of reader.Parameters.
                    object rowValue = row[reader.ColumnIndexes[parameter]];

                    if(rowValue == DBNull.Value) {
                        // DBNull becomes null, so a value-type parameter that is not Nullable
                        // receives null from a database null.
                        rowValue = null;
                    } else if(parameter.ParameterType.IsGenericType && parameter.ParameterType.GetGenericTypeDefinition().Equals(typeof(Nullable<>))) {
                        NullableConverter converter = new NullableConverter(parameter.ParameterType);

                        // Convert.ChangeType cannot target Nullable<T>, so the value is converted
                        // to its underlying type. Example: a decimal 3 from the database and an
                        // int? parameter give a boxed int 3.
                        rowValue = Convert.ChangeType(rowValue, converter.UnderlyingType, CultureInfo.InvariantCulture);
                    } else {
                        rowValue = Convert.ChangeType(rowValue, parameter.ParameterType, CultureInfo.InvariantCulture);
                    }

                    rowElements.Add(rowValue);
                }

                rows.Add(rowElements);
            }
        }
        /// <summary>Creates a <see cref="ParameterData"/> from a standard reflected parameter.</summary>
        /// <param name="parameterInfo">The parameter information to create a parameter data from.</param>
        /// <returns>A parameter data corresponding to <paramref name="parameterInfo"/></returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="parameterInfo"/> is null.</exception>
        internal static ParameterData CreateExternalParameterData(this ParameterInfo parameterInfo) {
            if(parameterInfo == null) {
                throw new ArgumentNullException("parameterInfo");
            }

            Type externalParameterData = typeof(ExternalParameterData<>).MakeGenericType(parameterInfo.ParameterType);

            // ParameterData is expected to be a base of ExternalParameterData<T>; if the cast
            // fails, returnData is null and setting Name throws NullReferenceException.
            ParameterData returnData = (Activator.CreateInstance(externalParameterData) as ParameterData);

            returnData.Name = parameterInfo.Name;

            return returnData;
        }

        /// <summary>Creates a list of external parameter data from each parameter in a reflected parameter.</summary>
        /// <param name="methodParameters">The parameters to create an external parameter data from.</param>
        /// <param name="discoveredParameters">The parameters that still need to be ran through the processing pipeline.</param>
        /// <returns>A list containing <see cref="ExternalParameterData{T}"/> corresponding to each parameter in <paramref name="methodParameters"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="methodParameters"/> is null.-or-Thrown when <paramref name="discoveredParameters"/> is null.</exception>
        /// <remarks>This method favors existing discovered parameters over creating new ones.</remarks>
        internal static IEnumerable<ParameterData> CreateExternalParameters(this IEnumerable<ParameterInfo> methodParameters, IEnumerable<ParameterData> discoveredParameters) {
            if(methodParameters == null) {
                throw new ArgumentNullException("methodParameters");
            }

            if(discoveredParameters == null) {
                throw new ArgumentNullException("discoveredParameters");
            }

            List<ParameterData> toRetrieveFromExternalSource = new List<ParameterData>();

            foreach(ParameterInfo parameter in methodParameters) {
                // Names are matched by ordinal equality. Only method parameters that nothing
                // supplied yet get an external placeholder, in method order.
                if(!discoveredParameters.Where((discoveredParameter) => discoveredParameter.Name == parameter.Name).Any()) {
                    ParameterData parameterData = parameter.CreateExternalParameterData();

                    toRetrieveFromExternalSource.Add(parameterData);
                }
            }

            return toRetrieveFromExternalSource;
        }
    }
}
