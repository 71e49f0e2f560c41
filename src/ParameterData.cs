namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Test.Extensions;
    using Microsoft.Test.MaDLybZ;
    
    /// <summary>
    /// Class to hold argument (parameters in a method) Data.  This data is used to create 
    /// a combination with.
    /// </summary>
    public abstract class ParameterData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterData"/> class
        /// </summary>
        /// <param name="type">Parameter type of the parameter to hold the data for</param>
        protected ParameterData(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            this.ParameterType = type;
        }

        /// <summary>
        /// Gets or sets the name of the parameter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the type of the parameter
        /// </summary>
        public Type ParameterType { get; private set; }

        /// <summary>
        /// Creates a parameter data bag to hold parameter data for a certain parameter
        /// </summary>
        /// <typeparam name="T">Type of the parameter with which to create a parameter data bag</typeparam>
        /// <param name="data">Data to specify as all the values to combine amongst for the parameter</param>
        /// <returns>ParameterData bag holding distributable data for a given parameter</returns>
        public static ParameterData<T> CreateData<T>(params T[] data)
        {
            // An empty set is rejected because a parameter with no values gives nothing to
            // combine.
            if (data == null) 
            {
                throw new ArgumentNullException("data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.CreateDataWithNoParameters, "Data"), "data");
            }

            var toRet = new ParameterData<T>();
            // All values go in as one value set, so for example CreateData(1, 2, 3) adds a single
            // set of three values.
            toRet.AllValueSets.Add(new List<T>(data));
            return toRet;
        }
        
        /// <summary>
        /// Creates a parameter data bag to hold parameter data for a certain parameter
        /// </summary>
        /// <typeparam name="T">Type of the parameter with which to create a parameter data bag</typeparam>
        /// <param name="data">Data to specify as all the values to combine amongst for the parameter</param>
        /// <returns>ParameterData bag holding distributable data for a given parameter</returns>
        public static ParameterData<T> CreateFactoryData<T>(params FactorySet<T>[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.CreateDataWithNoParameters, "Factory"), "data");
            }

            // Null entries are rejected up front so no set is added when any entry is null.
            if (data.Any(d => d == null))
            {
                throw new ArgumentException(ErrorMessages.CreateFactoryDataWithNullData, "data");
            }

            ParameterData<T> toRet = new ParameterData<T>();
            foreach (FactorySet<T> factorySet in data)
            {
                toRet.AddAsEquivalentSet(factorySet);
            }

            return toRet;
        }

        /// <summary>
        /// Searches the methods in an object for one that matches the specified names
        /// and parameters.
        /// </summary>
        /// <param name="target">The object to search</param>
        /// <param name="methodName">The method name to find</param>
        /// <param name="parameters">The parameters to use on the new method</param>
        /// <returns>Method info found, or null</returns>
        public static MethodInfo FindMethodByParameters(object target, string methodName, IEnumerable<ParameterData> parameters)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            CheckMethodName(methodName);

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            
            return FindMethodByParameters(target.GetType(), methodName, parameters);
        }

        /// <summary>
        /// Searches the methods in an object for one that matches the specified names
        /// and parameters.
        /// </summary>
        /// <param name="type">The type to search</param>
        /// <param name="methodName">The method name to find</param>
        /// <param name="parameters">The parameters to use on the new method</param>
        /// <returns>Method info found, or null</returns>
        public static MethodInfo FindMethodByParameters(Type type, string methodName, IEnumerable<ParameterData> parameters)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            CheckMethodName(methodName);

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            MethodInfo toRet = null;
            MethodInfo[] all = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            if (all != null)
            {
                // Every overload of the name is tested and the first that matches is returned;
                // null means none matched.
                var named = all.Where(info => info.Name == methodName);
                if (named.Any())
                {
                    var matches = named.Where(info => Matches(info, parameters));
                    toRet = matches.FirstOrDefault();
                }
            }

            return toRet;
        }

        /// <summary>
        /// Reflects on a method base to find the name information for 
        /// a list of parameter data
        /// </summary>
        /// <param name="toReflectOn">Method to reflect names from</param>
        /// <param name="parameters">Parameters to fill with names</param>
        public static void ReflectNameFromOrder(MethodBase toReflectOn, IEnumerable<ParameterData> parameters)
        {
            if (toReflectOn == null)
            {
                throw new ArgumentNullException("toReflectOn");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            ParameterInfo[] mis = toReflectOn.GetParameters();
            // The counts must agree because names are assigned by position, first method parameter
            // to first data.
            if (mis.Length != parameters.Count())
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.ReflectNameFromOrderParameterCountMismatch, toReflectOn.Name, parameters.Count()));
            }

            IEnumerator misIE = mis.GetEnumerator();
            IEnumerator<ParameterData> pd = parameters.GetEnumerator();
            while (misIE.MoveNext() && pd.MoveNext())
            {
                pd.Current.Name = ((ParameterInfo)misIE.Current).Name;
            }
        }

        /// <summary>
        /// Adds a 2D collection of values or value sets to combine amongst for the parameter
        /// </summary>
        /// <param name="data">2D collection of value/value sets</param>
        public abstract void AddAllValuesSet(IEnumerable data);

        /// <summary>
        /// Adds selectable data
        /// </summary>
        /// <param name="data">ISelectableData instance to add</param>
        public abstract void AddSelectableData(ISelectableData data);

        /// <summary>
        /// Calculates the count of expanded values held by this parameter
        /// </summary>
        /// <returns>the count of expanded values</returns>
        public abstract long CalculateExpandedValueCount();

        /// <summary>
        /// Expands the values held by this parameter
        /// </summary>
        /// <returns>Collection of ExpandedValues</returns>
        public abstract ExpandedValueCollection ExpandValues();

        /// <summary>
        /// Takes an existing ParameterData instance and merges it with another instance.
        /// The specified instance will have all its data added to the current instance.
        /// </summary>
        /// <param name="toMergeWith">The instance to merge with the current instance. The instance's data
        /// will have its values added to the current instance. The data of the specified instance is not
        /// changed.</param>
        [Obsolete("This is obsoleted by the method Combine which creates a new ParameterData that is a compound of both the left and right values.")]
        public virtual void MergeWith(ParameterData toMergeWith)
        {
            if (toMergeWith == null)
            {
                throw new ArgumentNullException("toMergeWith");
            }

            // Randomly selectable values are re-added as selectors and all others are gathered
            // into one value set.
            ExpandedValueCollection toMergeWithCollection = toMergeWith.ExpandValues();
            List<object> allValueSets = new List<object>();
            foreach (ExpandedValue toMergeWithData in toMergeWithCollection)
            {
                if (toMergeWithData.IsRandomlySelectable)
                {
                    this.AddSelectableData(toMergeWithData.Selector);
                }
                else
                {
                    allValueSets.Add(toMergeWithData.Data);
                }
            }

            this.AddAllValuesSet(allValueSets);
        }

        /// <summary>
        /// Creates a compound parameter data with includes this parameter data, and the combineWithParameter
        /// </summary>
        /// <param name="combineWith">The parameter data to combine with</param>
        /// <returns>A compound ParameterData</returns>
        public ParameterData Combine(ParameterData combineWith)
        {
            if (combineWith == null)
            {
                throw new ArgumentNullException("combineWith");
            }

            // Combining onto a compound appends to and returns the same instance, so the receiver
            // itself is modified.
            CompoundParameterData thisCompound = this as CompoundParameterData;
            if (thisCompound != null)
            {
                thisCompound.Add(combineWith);
            }
            else
            {
                thisCompound = new CompoundParameterData(this, combineWith);
            }

            return thisCompound;
        }

        /// <summary>
        /// Takes all underlying ParameterData in this ParameterData and flattens it into a list
        /// </summary>
        /// <param name="flattenedList">List to flatten into</param>
        public void FlattenParameterData(IList<ParameterData> flattenedList)
        {
            if (flattenedList == null)
            {
                throw new ArgumentNullException("flattenedList");
            }

            // Nested compounds are flattened depth first, keeping the left-to-right order of their
            // parts.
            CompoundParameterData thisCompound = this as CompoundParameterData;
            if (thisCompound != null)
            {
                foreach (ParameterData pd in thisCompound.ParameterList)
                {
                    pd.FlattenParameterData(flattenedList);
                }
            }
            else
            {
                flattenedList.Add(this);
            }
        }

        /// <summary>
        /// Helper to check the method name
        /// </summary>
        /// <param name="methodName">method name to check</param>
        private static void CheckMethodName(string methodName)
        {
            if (methodName == null)
            {
                throw new ArgumentNullException("methodName");
            }
            
            if (methodName.Length == 0)
            {
                throw new ArgumentException(ErrorMessages.MethodNameIsEmpty, "methodName");
            }
        }

        /// <summary>
        /// Determines if all Unions match the parameter names and types
        /// </summary>
        /// <param name="info">info to search</param>
        /// <param name="parameters">parameters to look for</param>
        /// <returns>true if they all perfectly match</returns>
        private static bool Matches(MethodInfo info, IEnumerable<ParameterData> parameters)
        {
            bool toRet = false;
            // hasNames is true only when every parameter data has a non-empty name; one unnamed
            // entry switches matching to position.
            bool hasNames = !parameters.SkipWhile(data => (data.Name != null) && (data.Name.Length > 0)).Any();

            if (hasNames)
            {
                // Named matching ignores order: {b:int, a:string} matches M(string a, int b) when
                // each type is assignable.
                IDictionary<string, ParameterInfo> parameterDictionary = info.GetParameters().
                    ToDictionary(param => param.Name);

                // A parameter name repeated in the data still counts once in the dictionary, but
                // the count comparison uses the raw number of data entries.
                toRet = parameters.Count() == parameterDictionary.Count && parameters.All(
                    param => parameterDictionary.ContainsKey(param.Name) &&
                        parameterDictionary[param.Name].ParameterType.IsAssignableFrom(param.ParameterType));
            }
            else
            {
                ParameterInfo[] methodParameters = info.GetParameters();
                IList<ParameterData> parametersAsList = parameters.ToList();
                toRet = parametersAsList.Count == methodParameters.Length;

                // Positional matching stops at the first parameter whose type cannot take the data
                // type.
                for (int i = 0; i < parametersAsList.Count && toRet;  i++)
                {
                    toRet &= methodParameters[i].ParameterType.IsAssignableFrom(parametersAsList[i].ParameterType);
                }
            }

            return toRet;
        }
    }
}
