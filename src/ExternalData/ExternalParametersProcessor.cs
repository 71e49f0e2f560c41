namespace Microsoft.Test.DataDriven.ExternalData
{
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;
    using Microsoft.Test.MaDLybZ;

    /// <summary>
    /// Combinatorial processor that decorates the default variation handler in order to
    /// read in variation parameters from an external source.
    /// </summary>
    public class ExternalParametersProcessor : DefaultProcessor
    {
        /// <summary>
        /// Initializes an instance of the ExternalParametersProcessor class.
        /// </summary>
        /// <param name="dataSeed">The seed of the parameter data.</param>
        /// <param name="reader">The reader to read in external data.</param>
        public ExternalParametersProcessor(Seed dataSeed, ExternalParametersReader reader)
            : base(true, dataSeed)
        {
            this.Reader = reader;
        }

        /// <summary>
        /// Gets or sets the reader used to read data from an external source.
        /// </summary>
        public ExternalParametersReader Reader
        {
            get;
            set;
        }

        /// <summary>
        /// Enumerates any combinatorials to be read locally and contributed to variation
        /// generation.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="args">Provides arguments about the event.</param>
        /// <returns>Returns null to indicate receipt of event.</returns>
        protected override object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            // Reader must be set before expansion starts, or this throws NullReferenceException.
            // With ExpandCombinatorials set, the reader contributes parameters to be combined;
            // otherwise it contributes fixed rows.
            if (this.Reader.ExpandCombinatorials)
            {
                this.Reader.AddParameters(args);
            }
            else
            {
                this.Reader.AddRows(args);
            }

            // The base handler runs after the reader has added its data, so the base sees the
            // merged parameters and rows.
            return base.OnExpandingCombinatorials(sender, args);
        }
    }
}
