namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Reflection;
    using Microsoft.Test.MaDLybZ;
    using Microsoft.VisualStudio.TestTools.Common;

    /// <summary>
    /// Shares information about a processor.
    /// </summary>
    public class ProcessorDiscoveryEventArgs : DataEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ProcessorDiscoveryEventArgs class.
        /// </summary>
        /// <param name="instance">A reference to an instance of an object.</param>
        /// <param name="attachedToMethod">A method that has the attribute being processed attached to it.</param>
        /// <param name="attachedToParameter">The parameter this data is attached to.</param>
        /// <param name="attribute">An attribute value.</param>
        /// <param name="seed">The seeda generator to use in this processor.</param>
        public ProcessorDiscoveryEventArgs(object instance, MethodInfo attachedToMethod, ParameterInfo attachedToParameter, Attribute attribute, Seed seed) : base(null, null)
        {
            // attachedToParameter and instance may be null; a method-level attribute has no
            // parameter.
            if (attachedToMethod == null)
            {
                throw new ArgumentNullException("attachedToMethod");
            }

            if (attribute == null)
            {
                throw new ArgumentNullException("attribute");
            }

            this.DeclaredOn = instance;
            // Starts null; a discovery handler assigns the processor it returns.
            this.Processor = null;
            this.MethodInfo = attachedToMethod;
            this.ParameterInfo = attachedToParameter;
            this.Attribute = attribute;
            this.Seed = seed;
        }

        /// <summary>
        /// Gets the attribute to use when generating data.
        /// </summary>
        public Attribute Attribute
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the object class that implements the given method.
        /// </summary>
        public object DeclaredOn
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the method that will return data.
        /// </summary>
        public MethodInfo MethodInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the parameter that the data should be attached to.
        /// </summary>
        public ParameterInfo ParameterInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the processor that is being returned.
        /// </summary>
        public ProcessorEventSink Processor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the seed for data generation.
        /// </summary>
        public Seed Seed
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the method to call to finish processing the discovery of data.
        /// </summary>
        public EventHandler<FinishedDiscoveryEventArgs> FinishedDiscoveryCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Adds new rows to the currently discovered rows.
        /// </summary>
        /// <param name="parameterData">The data to add to the current set.</param>
        /// <returns>The added ParameterData for convenience.</returns>
        public override ParameterData Add(ParameterData parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException("parameterData");
            }

            // Unnamed data takes the name of the parameter the attribute is on; an explicit name
            // is kept.
            if (string.IsNullOrEmpty(parameterData.Name) && this.ParameterInfo != null)
            {
                parameterData.Name = this.ParameterInfo.Name;
            }

            return base.Add(parameterData);
        }
    }
}
