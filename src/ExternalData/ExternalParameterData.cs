namespace Microsoft.Test.DataDriven.ExternalData
{
    using Microsoft.Test.Extensions;

    /// <summary>
    /// A parameter whose values come from a reader in addition to any locally added sets.
    /// </summary>
    public class ExternalParameterData<T> : ParameterData<T>
    {
        public ExternalParameterData()
            : base()
        {
        }

        public ExternalParametersReader Reader
        {
            get;
            set;
        }

        public override long CalculateExpandedValueCount()
        {
            // Local value and equivalent sets are counted with the reader's values, as
            // ExpandValues returns both; Reader must be set or this throws.
            return base.CalculateExpandedValueCount() + this.Reader.CalculateExpandedValueCount(this);
        }

        public override ExpandedValueCollection ExpandValues()
        {
            // Local values come first, then the reader's values.
            ExpandedValueCollection results = base.ExpandValues();

            results.AddRange(this.Reader.ExpandValues(this));

            return results;
        }
    }
}
