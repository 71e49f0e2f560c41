namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Encapsulates default processing behavior for the combinatorial model.
    /// </summary>
    public class DefaultProcessor : Processor
    {
        /// <summary>
        /// Initializes an instance of the DefaultProcessor class.
        /// </summary>
        /// <param name="parentSeed">Seed details for the parent.</param>
        public DefaultProcessor(Microsoft.Test.MaDLybZ.Seed parentSeed)
            : this(true, parentSeed)
        {
        }

        /// <summary>
        /// Initializes an instance of the DefaultProcessor class.
        /// </summary>
        /// <param name="replacesDefault">Indicates whether this processor replaces the default or decorates it for execution.</param>
        /// <param name="parentSeed">Seed details for the parent.</param>
        protected DefaultProcessor(bool replacesDefault, Microsoft.Test.MaDLybZ.Seed parentSeed)
            : base(replacesDefault, parentSeed)
        {
        }

        /// <summary>
        /// Performs default invocation of a variant.
        /// </summary>
        /// <param name="executionInformation">Information about the execution to perform.</param>
        protected override void InvokeVariant(VariantExecutionInformation executionInformation)
        {
            // Variation data is passed positionally. Its order and count must match the method's
            // parameters, or Invoke throws.
            if (executionInformation == null)
            {
                throw new ArgumentNullException("executionInformation");
            }

            // The binding flags let static and non-public test methods run. An exception from the
            // test method arrives wrapped in a TargetInvocationException.
            executionInformation.MethodInfo.Invoke(
                executionInformation.Target,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                null,
                executionInformation.VariationData.ToArray(),
                System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
