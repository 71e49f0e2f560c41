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
            // Only the reader's count is returned, ignoring local value and equivalent sets, while
            // ExpandValues includes both; Reader must be set or this throws.
            return this.Reader.CalculateExpandedValueCount(this);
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
