using Microsoft.Test.Validation;
using Microsoft.Test.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.ResultsManagement;

namespace Microsoft.Test.DataDriven.Processing.Processors
{
}
