using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;
using Microsoft.VisualStudio.TestTools.UnitTesting;
namespace Microsoft.Test.DataDriven
{
	/// <summary>
	/// Specifies an input value stream for an unordered invocation.  Null is CLS incompliant and 
	/// therefore all constructor parameter types are strictly declared.  This attribute is *not* CLS compliant.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	[CLSCompliant(false)]
	public sealed class LineItemAttribute : Attribute
	{
		/// <summary>
		/// Creates a new LineItemAttribute.
		/// </summary>
		public LineItemAttribute(params object[] values)
		{
			// Each attribute instance adds one row, and its values must be in the same order as
			// the method's parameters.
			Values = values;
			SubstringMatch = false;
			ExpectedException = null;
			ExceptionMessage = null;
		}

		/// <summary>
		/// The invocation values for the test.
		/// </summary>
		public object[] Values { get; private set; }
		//---------------------------------------------
		/// <summary>
		/// The expected exception type to be thrown by the call, mutable.
		/// </summary>
		public Type ExpectedException { get; set; }
		//---------------------------------------------
		public string ExceptionMessage { get; set; }
		//---------------------------------------------
		/// <summary>
		/// Specifies whether to match the entire message, or to match a substring contained within the message.
		/// Default is set to <value>false</value>, meaning the entire message is matched.
		/// </summary>
		public bool SubstringMatch { get; set; }

		/// <summary>
		/// The processor handler for the attribute.
		/// </summary>
		/// <param name="sender">The engine that discovered the attribute.</param>
		/// <param name="args">Specifies the discovered object, method, and other processing information.</param>
		[DataDrivenProcessor]
		public void RowProcessor(object sender, ProcessorDiscoveryEventArgs args)
		{
			if(args == null)
				throw new ArgumentNullException("args");
			// The values are copied into a new list, so processors that change the row do not
			// alter the attribute's array. A single null argument arrives as a null array.
			args.Rows.Add(new List<object>(Values ?? new object[] { null }));
		}
	}
}
