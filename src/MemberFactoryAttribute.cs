using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;
namespace Microsoft.Test.DataDriven
{
	/// <summary>
	/// Defines an attribute to be associated with a parameter that will provide combinatorial processing all valid
	/// values, as provided by any IEnumerable declared by the specified member defining all of the valid values of
	/// the parameter that this attribute is applied to.  A member is by definition either a Property, Method, or Field.
	/// If designing a separate class to define the members, care must be taken to ensure that the declaring member
	/// uses the same parameter type as all returned values.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true, AllowMultiple = true)]
	public sealed class MemberFactoryAttribute : Attribute
	{
		/// <summary>
		/// Instantiates a new attribute for use with declaring all valid values for a specified parameter.  The member resolution of
		/// MemberFactory fails if this instance is applied to a parameter in an unsupported manner, i.e. defining a method with optional parameters.
		/// </summary>
		/// <param name="memberName">Defines the name of the member that provides the enumeration of all valid values for the parameter.</param>
		public MemberFactoryAttribute(string memberName)
		{
			MemberName = memberName;
		}

		/// <summary>
		/// Defines the name of the member used to define all valid instance values of the parameter.
		/// </summary>
		public string MemberName { get; private set; }

		/// <summary>
		/// The type that declares the referenced member.  Defaults to the test class.  By setting this to another
		/// type, the attribute effectively requires that the service be declared as a static member.
		/// </summary>
		public Type DeclaringType { get; set; }

		/// <summary>
		/// Handles the discovery and securing of valid parameters for the parameter (declared as a part of its attribute usage) from the service member, which is any 
		/// type that is IEnumerable.  Even if one declared member provides an instance of GetEnumerator, if that member does not return an instance of IEnumerable
		/// (i.e. abides by the standard declaration) the act of casting causes an invalid cast exception.
		/// </summary>
		/// <param name="sender">The engine that discovered the attribute.</param>
		/// <param name="args">Specifies the instance and sink to which valid parameter values are discovered.</param>
		/// <exception cref="System.InvalidOperationException">
		/// Thrown if an instance of IEnumerable can not be successfully attained from the resolved member (i.e. if the MemberFactory instance points to a property or method
		/// that is void or returns a non-IEnumerable type.
		/// </exception>
		[DataDrivenProcessor]
		public void ProcessAttributeData(object sender, ProcessorDiscoveryEventArgs args)
		{
			// Supplies one parameter's complete value set from the named member; the combination
			// collection later expands these values.
			if (args == null)
			{
				throw new ArgumentNullException("args");
			}

			BindingFlags bindingFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetField | BindingFlags.GetProperty;

			if (DeclaringType == null)
			{
				// This assignment stays on the attribute instance, so later calls on the same
				// instance keep the first test class's type.
				DeclaringType = args.DeclaredOn.GetType();
			}

			if (DeclaringType == args.DeclaredOn.GetType())
			{
				//// Don't want to search for instance members in a separate class, ever
				//// instance must be null
				
				bindingFlags |= BindingFlags.Instance;
			}

			MemberInfo[] members = this.DeclaringType.GetMember(MemberName, bindingFlags);

			IEnumerable values = null;

			if (members != null && members.Length > 0)
			{
				foreach (MemberInfo info in members)
				{
					// The first overload or member that yields a non-null IEnumerable is used.
					values = TryInvokeMember(args.DeclaredOn, info);

					if (values != null)
					{
						break;
					}
				}
			}

			if (values == null)
			{
				throw new InvalidOperationException(
					string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessages.MemberFactoryReflectionFailed,
						this.MemberName,
						this.DeclaringType.Name,
						args.ParameterInfo.Name,
						args.ParameterInfo.Member.DeclaringType.Name,
						args.ParameterInfo.Member.Name,
						(this.DeclaringType == args.DeclaredOn.GetType() ? "" : "  Is it static?")));
			}

			// The parameter's element type is the most common ancestor of the returned values, not
			// the declared parameter type.
			Type type = values.FindMostCommonAncestor();
			Type parameterType = typeof(ParameterData<>).MakeGenericType(new[]{ type });
			ParameterData parameter = (ParameterData)Activator.CreateInstance(parameterType);
			parameter.AddAllValuesSet(values);
			args.Parameters.Add(parameter);
		}

		private static IEnumerable TryInvokeMember(object instance, MemberInfo member)
		{
			IEnumerable values = null;
			switch (member.MemberType)
			{
				case MemberTypes.Method:
					MethodInfo method = (MethodInfo)member;
					// Only methods with no parameters can be called. Methods that take parameters
					// are skipped, so overloads must include a parameterless one.
					if (method.GetParameters().Length == 0 && typeof(IEnumerable).IsAssignableFrom(method.ReturnType))
					{
						values = (IEnumerable)method.Invoke(instance, null);
					}
					break;
				case MemberTypes.Property:
					PropertyInfo property = (PropertyInfo)member;
					if (property.CanRead && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
					{
						// A member that returns null is treated the same as an unusable one, and
						// the search moves on.
						values = (IEnumerable)property.GetValue(instance, null);
					}
					break;
				case MemberTypes.Field:
					FieldInfo field = (FieldInfo)member;
					if (typeof(IEnumerable).IsAssignableFrom(field.FieldType))
					{
						values = (IEnumerable)field.GetValue(instance);
					}
					break;
				default:
					values = null;
					break;
			}
			return values;
		}
	}
}
