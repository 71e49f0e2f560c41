namespace Microsoft.Test.DataDriven
{
    using System;
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;

    /// <summary>
    /// Attribute to hint to the runtime to use all values or all value sets for computing combinations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true, AllowMultiple = true)]
    public sealed class AllValueSetAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the AllValueSetAttribute
        /// </summary>
        public AllValueSetAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AllValueSetAttribute
        /// </summary>
        /// <param name="values">Values to use to create the combinations</param>
        public AllValueSetAttribute(params object[] values)
        {
            // The params array is kept as given, so a single array argument becomes the value list
            // itself rather than one element.
            this.Values = values;
        }

        /// <summary>
        /// Gets the values for which to create the combinations
        /// </summary>
        public object[] Values { get; private set; }

        /// <summary>
        /// Post Processes this instance of attribute to create a ParameterData
        /// </summary>
        /// <param name="sender">object raising the event</param>
        /// <param name="args">ProcessorDiscoveryEventArgs which gives further information about the event context</param>
        [DataDrivenProcessor]
        public void ProcessAttributeData(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The parameterless constructor leaves Values null, and such an attribute then
            // contributes no ParameterData at all.
            if (this.Values != null)
            {
                // The generic argument is the most common ancestor of the supplied values, so
                // mixed value types yield a wider ParameterData type than any single value.
                Type toCreate = this.Values.FindMostCommonAncestor();
                Type parameterDataType = typeof(ParameterData<>).MakeGenericType(new Type[] { toCreate });
                ParameterData toAdd = (ParameterData)Activator.CreateInstance(parameterDataType); 
                toAdd.AddAllValuesSet(this.Values);
                // The name is taken from the decorated parameter, which later becomes the column
                // name in the test schema.
                toAdd.Name = args.ParameterInfo.Name;             
                args.Add(toAdd);
            }
        }
    }
}
