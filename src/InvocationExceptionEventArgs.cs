/*
 * Carries a variant's exception to VariantExceptionOccurred handlers, which can set Continue. The
 * other properties read through to the stored execution information.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Test.DataDriven.Processing;
namespace Microsoft.Test.DataDriven
{
	public class InvocationExceptionEventArgs : EventArgs
	{
		public InvocationExceptionEventArgs(VariantExecutionInformation info, int index)
		{
			if(info == null)
				throw new ArgumentNullException("info");
			if(index < 0)
				throw new ArgumentOutOfRangeException("index");
			// Continue starts as true and stays true unless a handler assigns it.
			Continue = true;
			VariantExecutionInformation = info;
			VariantIndex = index;
		}

		/// <summary>
		/// Exception-predicate handlers assign this from their predicate's result for the
		/// exception.
		/// </summary>
		public bool Continue { get; set; }
		//------------------------------------------------------------------
		public Exception Exception
		{ get { return VariantExecutionInformation.Exception; } }
		//------------------------------------------------------------------
		public IList<object> InvocationParameters
		{ get { return VariantExecutionInformation.VariationData; } }
		//------------------------------------------------------------------
		public int VariantIndex { get; private set; }
		//------------------------------------------------------------------
		public VariantExecutionInformation VariantExecutionInformation { get; private set; }
	}
}
