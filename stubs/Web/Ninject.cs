// Stand-in for Ninject and Ninject.Web.Common (with the MVC integration of Ninject.Web.Mvc),
// which are not served here: the members that SMS.App_Start.NinjectWebCommon calls. A kernel
// holds bindings from a type to an implementation or a method; it builds a type through its
// public constructor, resolving the parameters the same way, and builds an unbound concrete class
// for itself (as the controllers are built). The bootstrapper keeps the kernel and hands it to
// MVC as its dependency resolver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Activation
{
    public interface IContext
    {
        IKernel Kernel { get; }
    }
}

namespace Ninject
{
    using Ninject.Activation;

    public interface IKernel : IDisposable
    {
        IBindingToSyntax<T> Bind<T>();
        object TryGet(Type service);
    }

    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;
        void ToMethod(Func<IContext, T> method);
    }

    public class StandardKernel : IKernel, IContext
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public IKernel Kernel { get { return this; } }

        public IBindingToSyntax<T> Bind<T>()
        {
            return new Binding<T>(this);
        }

        public object TryGet(Type service)
        {
            Func<object> make;
            lock (bindings)
                bindings.TryGetValue(service, out make);
            if (make != null)
                return make();
            return Build(service);
        }

        // The public constructor with the most parameters that can all be resolved.
        object Build(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.IsValueType || type.IsGenericTypeDefinition || type == typeof(string))
                return null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = ctor.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray();
                if (args.All(a => a != null))
                    return ctor.Invoke(args);
            }
            return null;
        }

        public void Dispose()
        {
            lock (bindings)
                bindings.Clear();
        }

        class Binding<T> : IBindingToSyntax<T>
        {
            readonly StandardKernel kernel;
            public Binding(StandardKernel kernel) { this.kernel = kernel; }

            public void To<TImplementation>() where TImplementation : T
            {
                lock (kernel.bindings)
                    kernel.bindings[typeof(T)] = () => kernel.Build(typeof(TImplementation));
            }

            public void ToMethod(Func<IContext, T> method)
            {
                lock (kernel.bindings)
                    kernel.bindings[typeof(T)] = () => method(kernel);
            }
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel { get { return kernel; } }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(new KernelResolver(kernel));
        }

        public void ShutDown()
        {
            if (kernel != null)
                kernel.Dispose();
            kernel = null;
        }

        // MVC asks here for its controllers (and other parts; null lets MVC use its own).
        class KernelResolver : IDependencyResolver
        {
            readonly IKernel kernel;
            public KernelResolver(IKernel kernel) { this.kernel = kernel; }

            public object GetService(Type serviceType)
            {
                return typeof(IController).IsAssignableFrom(serviceType) ? kernel.TryGet(serviceType) : null;
            }

            public IEnumerable<object> GetServices(Type serviceType)
            {
                return Enumerable.Empty<object>();
            }
        }
    }

    // Ends what was made for one request: this stand-in keeps nothing per request.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    // Starts the HTTP modules bound in the kernel for each application instance.
    public class NinjectHttpModule : IHttpModule
    {
        IHttpModule module;

        public void Init(HttpApplication context)
        {
            var kernel = new Bootstrapper().Kernel;
            module = kernel == null ? null : kernel.TryGet(typeof(IHttpModule)) as IHttpModule;
            if (module != null)
                module.Init(context);
        }

        public void Dispose()
        {
            if (module != null)
                module.Dispose();
        }
    }

    // The application-level module of Ninject.Web.Common: nothing to inject in this stand-in.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }
}
