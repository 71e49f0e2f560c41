namespace Microsoft.Test.DataDriven.ExternalData
{
    using System;

    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;

    /// <summary>
    /// Base for method-level attributes that supply a whole parameter set from external data;
    /// subclasses only build the reader, this class wires it into a processor.
    /// </summary>
    public abstract class ExternalParameterSetAttribute : Attribute
    {
        [DataDrivenProcessor]
        public void Process(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Prepare the reader information to be passed to the CreateReader method.
            // This method is abstract because the specific attributes will have to create
            // an initialized Reader for their parameter sets.
            ExternalParametersReaderInfo readerInfo = new ExternalParametersReaderInfo(args);
            // CreateReader must set readerInfo.Reader; the processor below is built from it.
            this.CreateReader(readerInfo);

            args.Processor = new ExternalParametersProcessor(args.Seed, readerInfo.Reader);
        }

        protected abstract void CreateReader(ExternalParametersReaderInfo readerInfo);
    }
}
