/*
 * Defines the base for collections that turn per-parameter expanded value lists into test rows
 * shaped by a DataTable schema. A subclass supplies GetEnumerator, and as it enumerates it
 * advances each ExpandedValueCollection. Current reads their current values into a new row, one
 * column per list entry, in list order. IsValidCombination filters rows through optional
 * constraint delegates. CreateCompoundCollection drains the enumeration into plain object lists,
 * turning DBNull back into null and restoring enum columns to enum values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.MaDLybZ;
namespace Microsoft.Test.DataDriven
{
	/// <summary>
	/// A strongly typed constraint receives the whole candidate row and returns false to reject it.
	/// IsValidCombination calls these directly rather than through reflection.
	/// </summary>
	public delegate bool Constraint(DataRow constrained);

	//------------------------------------------------------------------
	public abstract class CombinationCollection : IEnumerable<DataRow>
	{
		/// <summary>
		/// Seed, value list and schema must be non-null. Constraints may be null, which makes every
		/// row valid. orderN is stored unchecked here and validated by subclasses.
		/// </summary>
		protected CombinationCollection(Seed seed, int orderN, IList<ExpandedValueCollection> expandedValuesList, DataTable testSchema, IList<Delegate> constraints)
		{
			if(seed == null)
				throw new ArgumentNullException("seed");
			if(expandedValuesList == null)
				throw new ArgumentNullException("expandedValuesList");
			if(testSchema == null)
				throw new ArgumentNullException("testSchema");

			Seed = seed;
			OrderN = orderN;
			ExpandedValuesList = expandedValuesList;
			TestSchema = testSchema;
			Constraints = constraints;
		}
		/// <summary>
		/// Holds Constraint delegates or other delegates. The other delegates take the row's
		/// columns as positional parameters and return bool.
		/// </summary>
		public IList<Delegate> Constraints { get; private set; }
		//------------------------------------------------------------------
		public DataRow Current
		{
			get
			{
				// A new row is built on every read, so changing a returned row does not touch the
				// collection. Column i takes the current value of ExpandedValuesList[i], so list
				// order must match the schema's column order.
				DataRow row = TestSchema.NewRow();
				for(int i = 0; i < ExpandedValuesList.Count; i++)
				{
					Object val = ExpandedValuesList[i].Current.Data;
					// A null from a Nullable<T> value is stored as DBNull.Value, the marker a
					// DataRow uses for an empty cell.
					if(ExpandedValuesList[i].Current.ExpandedValueType.IsGenericType
						&& ExpandedValuesList[i].Current.ExpandedValueType.GetGenericTypeDefinition() == typeof(Nullable<>)
						&& val == null)
					{
						val = DBNull.Value;
					}
					row[i] = val;
				}
				return row;
			}
		}
		//------------------------------------------------------------------
		/// <summary>
		/// Gets an attached IList of ExpandedValuesCollections that define all of the InOrder values for assignment to a value when creating test variations.
		/// </summary>
		public IList<ExpandedValueCollection> ExpandedValuesList { get; private set; }
		//------------------------------------------------------------------
		public Seed Seed { get; set; }
		//------------------------------------------------------------------
		public DataTable TestSchema { get; private set; }
		//------------------------------------------------------------------
		protected int OrderN { get; set; }
		//------------------------------------------------------------------
		public CompoundCollection<object> CreateCompoundCollection()
		{
			CompoundCollection<object> collection = new CompoundCollection<object>();
			// Enumerates through the subclass's GetEnumerator, so exactly the rows it yields are
			// collected.
			foreach(DataRow row in this)
			{
				List<object> rowOfData = new List<Object>(row.ItemArray);
				for(int i = 0; i < rowOfData.Count; i++)
				{
					// Reverses the DBNull substitution made in Current so callers see null.
					if(rowOfData[i] == DBNull.Value)
					{
						rowOfData[i] = null;
					}
					else if(TestSchema.Columns[i].DataType.IsEnum)
					{
						// Rebuilds an enum from its stored underlying value using the column's
						// type. For example, a stored 2 in an enum column becomes the member whose
						// value is 2.
						rowOfData[i] = Enum.ToObject(TestSchema.Columns[i].DataType, rowOfData[i]);
					}
				}
				// Rows with no columns are left out.
				if(rowOfData.Count > 0)
				{
					collection.Add(rowOfData);
				}
			}
			return collection;
		}
		//------------------------------------------------------------------
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This much be a Bool returning method for compatibility with CombinationalIterator.")]
		public bool IsValidCombination(DataRow testCase)
		{
			if(testCase == null)
				throw new ArgumentNullException("testCase");
			// With no constraints, any row is accepted.
			if(this.Constraints == null)
				return true;
			foreach(Delegate constraint in this.Constraints)
			{
				Constraint strongConstraint = constraint as Constraint;
				if(strongConstraint != null)
				{
					// The first constraint that returns false ends the check; true moves on to the
					// next constraint.
					if(strongConstraint(testCase))
						continue;
					return false;
				}
				// Delegates that are not Constraint are called by reflection, with the row's
				// values as positional arguments.
				Object[] constrainables = testCase.ItemArray;
				var constraintParams = constraint.Method.GetParameters();
				for(int i = 0; i < constrainables.Length; i++)
				{
					// DBNull is passed as null unless the matching parameter is itself typed
					// DBNull. Values past the delegate's parameter count keep DBNull.
					if(DBNull.Value.Equals(constrainables[i]) &&
						i < constraintParams.Length &&
						constraintParams[i].ParameterType != typeof(DBNull))
					{
						constrainables[i] = null;
					}
				}
				// The result is cast to bool, so such a delegate must return bool. Target is null
				// for static methods.
				if(!(bool)constraint.Method.Invoke(constraint.Target, constrainables))
					return false;
			}
			return true;
		}
		//------------------------------------------------------------------
		public abstract
			IEnumerator<DataRow> GetEnumerator();
		//------------------------------------------------------------------
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{ return GetEnumerator(); }
	}
}
