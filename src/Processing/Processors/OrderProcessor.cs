namespace Microsoft.Test.DataDriven.Processing.Processors
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    /// <summary>
    /// A processor that provides processing of activities around an order for n-wise permutation.
    /// </summary>
    public class OrderProcessor : ProcessorEventSink
    {
        private int order;
        private string[] constraints;

        /// <summary>
        /// Initializes a new instance of the OrderProcessor class.
        /// </summary>
        /// <param name="order">The order for the permutation.</param>
        /// <param name="constraints">A set of constraints that are applied to the test parameters.</param>
        public OrderProcessor(int order, string[] constraints)
        {
            this.order = order;
            this.constraints = constraints;
        }

        /// <summary>
        /// Handles the expanding event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The expansion event arguments.</param>
        /// <returns>Expanded values.</returns>
        protected override object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The order is set before the base handler runs, so expansion sees it.
            args.Order = this.order;
            if (this.constraints != null && this.constraints.Length > 0)
            {
                // A constraint must take exactly the test method's parameter types, so overload
                // lookup uses that signature.
                ParameterInfo[] prms = args.MethodInfo.GetParameters();
                Type[] prmTypes = new Type[prms.Length];
                int j;
                for (j = 0; j < prms.Length; j++)
                {
                    prmTypes[j] = prms[j].ParameterType;
                }
                
                foreach (string name in this.constraints)
                {
                    // A non-null Target is assumed; a null one throws NullReferenceException here.
                    MethodInfo constraint = args.Target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, prmTypes, null);
                    if (constraint == null)
                    {
                        throw new ArgumentException("constraint");
                    }

                    ParameterInfo[] constraintParameters = constraint.GetParameters();
                    Type[] constraintParameterTypes = new Type[constraintParameters.Length + 1];
                    int i;
                    for (i = 0; i < constraintParameters.Length; i++)
                    {
                        constraintParameterTypes[i] = constraintParameters[i].ParameterType;
                    }

                    // The constraint is bound as Func<parameters..., bool>, so a method not
                    // returning bool fails to bind.
                    constraintParameterTypes[constraintParameters.Length] = typeof(bool);

                    Type constraintType = Expression.GetFuncType(constraintParameterTypes);

                    // throwOnBindFailure is false, so a constraint that cannot bind is skipped
                    // silently.
                    Delegate del = Delegate.CreateDelegate(constraintType, constraint.IsStatic ? null : args.Target, constraint, false);
                    if (del != null)
                    {
                        args.Constraints.Add(del);
                    }
                }
            }
            
            return base.OnExpandingCombinatorials(sender, args);
        }
    }
}
