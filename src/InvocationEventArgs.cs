/*
 * Carries data about one executed variant to invocation event handlers. It holds a
 * VariantExecutionInformation and the variant's index. Every other property reads through to that
 * object on each access, so a value shows the object's state at the time of the read, not at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.VisualStudio.TestTools.Common;
using System.Diagnostics.CodeAnalysis;
namespace Microsoft.Test.DataDriven
{
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
	//------------------------------------------------------------------
	public class InvocationEventArgs : EventArgs
	{
		public InvocationEventArgs(VariantExecutionInformation info, int variantIndex)
		{
			if(info == null)
				throw new ArgumentNullException("info");
			// The index is zero-based; a null info or a negative index is rejected at
			// construction.
			if(variantIndex < 0)
				throw new ArgumentOutOfRangeException("variantIndex");
			VariantExecutionInformation = info;
			VariantIndex = variantIndex;
		}
		//------------------------------------------------------------------
		public IList<object> InvocationParameters
		{ get { return VariantExecutionInformation.VariationData; } }
		//------------------------------------------------------------------
		public object Target
		{ get { return VariantExecutionInformation.Target; } }
		//------------------------------------------------------------------
		public MethodInfo MethodInfo
		{ get { return VariantExecutionInformation.MethodInfo; } }
		//------------------------------------------------------------------
		public TestOutcome TestOutcome
		{ get { return VariantExecutionInformation.TestResult.Outcome; } }
		//------------------------------------------------------------------
		public VariantExecutionInformation VariantExecutionInformation
		{ get; private set; }
		//------------------------------------------------------------------
		public int VariantIndex
		{ get; private set; }
	}
}
