// Stand-in for the factory sets of Microsoft.Test.MaDLybZ (not served by any registry): a set of
// factories from which a seed picks the one that produces each new value.
using System;
using System.Linq;
using System.Reflection;

namespace Microsoft.Test.MaDLybZ
{
    /// <summary>A set of factories sharing one seed.</summary>
    public abstract class FactorySet
    {
        /// <summary>Initializes the set with the seed that picks its factories.</summary>
        protected FactorySet(Seed seed)
        {
            if (seed == null)
            {
                throw new ArgumentNullException("seed");
            }

            Seed = seed;
        }

        /// <summary>Gets the seed that picks the factory for each value.</summary>
        public Seed Seed { get; private set; }
    }

    /// <summary>A set of factories of <typeparamref name="T"/>.</summary>
    public class FactorySet<T> : FactorySet
    {
        private readonly Func<T>[] factories;

        /// <summary>Initializes the set from a seed and its factories.</summary>
        public FactorySet(Seed seed, params Func<T>[] factories)
            : base(seed)
        {
            if (factories == null || factories.Length == 0 || factories.Contains(null))
            {
                throw new ArgumentException("A factory set needs at least one factory.", "factories");
            }

            this.factories = factories;
        }

        /// <summary>Produces a new value from one factory, picked with the seed.</summary>
        public T Produce()
        {
            return factories[Seed.Next(0, factories.Length - 1)]();
        }
    }

    /// <summary>Names the factory methods of the test class that supply a parameter's values.</summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class FactorySetAttribute : Attribute
    {
        private readonly string[] factoryMethods;

        /// <summary>Initializes the attribute with the names of parameterless factory methods.</summary>
        public FactorySetAttribute(params string[] factoryMethods)
        {
            this.factoryMethods = factoryMethods;
        }

        /// <summary>Builds the factory set over the named methods of <paramref name="declaredOn"/>; its
        /// type argument is the return type of the first method.</summary>
        public FactorySet CreateFactorySet(Seed seed, object declaredOn)
        {
            if (declaredOn == null)
            {
                throw new ArgumentNullException("declaredOn");
            }

            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo[] methods = factoryMethods.Select(name =>
            {
                MethodInfo method = declaredOn.GetType().GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (method == null)
                {
                    throw new MissingMethodException(declaredOn.GetType().Name, name);
                }

                return method;
            }).ToArray();

            Type produced = methods[0].ReturnType;
            Type factoryType = typeof(Func<>).MakeGenericType(produced);
            Array factories = Array.CreateInstance(factoryType, methods.Length);
            for (int i = 0; i < methods.Length; i++)
            {
                factories.SetValue(methods[i].IsStatic
                    ? Delegate.CreateDelegate(factoryType, methods[i])
                    : Delegate.CreateDelegate(factoryType, declaredOn, methods[i]), i);
            }

            return (FactorySet)Activator.CreateInstance(typeof(FactorySet<>).MakeGenericType(produced), seed, factories);
        }
    }
}
