/*
 * Defers creating a parameter bound to external data until processor discovery for the method has
 * finished, so subclasses can see every discovered processor.
 */
namespace Microsoft.Test.DataDriven.ExternalData
{
    using System;
    using System.Reflection;

    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.DataDriven.Processing;
    using Microsoft.Test.DataDriven.Processing.Processors;

    public abstract class ExternalParameterValueSetAttribute : Attribute
    {
        [DataDrivenProcessor]
        public void Process(object sender, ProcessorDiscoveryEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The callback uses the parameter from the discovery args and ignores its own sender.
            args.FinishedDiscoveryCallback = (o, a) => PostProcess(args.ParameterInfo, a);
        }

        private void PostProcess(ParameterInfo parameterInfo, FinishedDiscoveryEventArgs args)
        {
            ExternalParametersReaderInfo readerInfo = new ExternalParametersReaderInfo(parameterInfo, args);
            this.CreateParameterAndReader(readerInfo);

            // CreateParameterAndReader must set ParameterData, because it is added here as it is.
            args.Add(readerInfo.ParameterData);
        }

        protected abstract void CreateParameterAndReader(ExternalParametersReaderInfo readerInfo);
    }
}
