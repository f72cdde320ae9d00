// Stand-in for DryIoc's Container (DryIoc is not served here): only the calls that
// 058 CompositionRoot makes: Register<TService, TImplementation>(), RegisterInstance<T>(instance,
// ifAlreadyRegistered) and Resolve<T>(). Registered types are made anew on each Resolve, through
// the public constructor with the most parameters, whose arguments are resolved in turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DryIoc
{
    public enum IfAlreadyRegistered
    {
        AppendNotKeyed,
        Throw,
        Keep,
        Replace
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message)
        {
        }
    }

    public class Container : IDisposable
    {
        private readonly Dictionary<Type, List<Func<object>>> _factories = new Dictionary<Type, List<Func<object>>>();
        private readonly object _locker = new object();

        public void Register<TService, TImplementation>(IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
            where TImplementation : TService
        {
            Add(typeof(TService), () => Create(typeof(TImplementation)), ifAlreadyRegistered);
        }

        public void RegisterInstance<TService>(TService instance, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            Add(typeof(TService), () => instance, ifAlreadyRegistered);
        }

        public TService Resolve<TService>()
        {
            return (TService)Resolve(typeof(TService));
        }

        private void Add(Type service, Func<object> factory, IfAlreadyRegistered ifAlreadyRegistered)
        {
            lock (_locker)
            {
                if (!_factories.TryGetValue(service, out var list))
                    _factories[service] = list = new List<Func<object>>();

                if (list.Count > 0)
                {
                    switch (ifAlreadyRegistered)
                    {
                        case IfAlreadyRegistered.Throw:
                            throw new ContainerException("Service " + service + " is already registered.");
                        case IfAlreadyRegistered.Keep:
                            return;
                        case IfAlreadyRegistered.Replace:
                            list.Clear();
                            break;
                    }
                }

                list.Add(factory);
            }
        }

        private object Resolve(Type service)
        {
            Func<object> factory;
            lock (_locker)
            {
                if (!_factories.TryGetValue(service, out var list) || list.Count == 0)
                    throw new ContainerException("Unable to resolve " + service + ": it is not registered.");
                if (list.Count > 1)
                    throw new ContainerException("Unable to resolve " + service + ": it is registered " + list.Count + " times.");
                factory = list[0];
            }

            return factory();
        }

        private object Create(Type implementation)
        {
            // DryIoc by default throws when a type has more than one public constructor; this stub
            // instead picks the one with the most parameters.
            var constructor = implementation.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new ContainerException("Unable to create " + implementation + ": it has no public constructor.");

            // A dependency cycle recurses here until the stack overflows, whereas DryIoc detects
            // the cycle and throws a ContainerException.
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }

        /// <summary>
        /// Only the registrations are dropped. DryIoc refuses any Resolve on a disposed container,
        /// while here Resolve fails only with the not-registered error.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
                _factories.Clear();
        }
    }
}
