// Stand-in for WebActivatorEx, which is not served here: runs the methods that the web
// application's assemblies name in WebActivatorEx.PreApplicationStartMethod before the
// application starts, and those named in ApplicationShutdownMethod when it stops.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;
using System.Web.Hosting;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : Attribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assemblies = BuildManager.GetReferencedAssemblies().Cast<Assembly>().ToList();
            // Start methods run in assembly order and attribute order only, unlike WebActivatorEx,
            // which sorts them by each attribute's Order value and also runs
            // PostApplicationStartMethod methods, which this stub does not have.
            foreach (var a in assemblies)
                foreach (PreApplicationStartMethodAttribute start in a.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
                    Invoke(start.Type, start.MethodName);
            var stops = assemblies.SelectMany(a => a.GetCustomAttributes(typeof(ApplicationShutdownMethodAttribute), false)
                .Cast<ApplicationShutdownMethodAttribute>()).ToList();
            if (stops.Count > 0)
                HostingEnvironment.RegisterObject(new Shutdown(stops));
        }

        static void Invoke(Type type, string method)
        {
            type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        class Shutdown : IRegisteredObject
        {
            readonly System.Collections.Generic.List<ApplicationShutdownMethodAttribute> stops;
            public Shutdown(System.Collections.Generic.List<ApplicationShutdownMethodAttribute> stops) { this.stops = stops; }

            public void Stop(bool immediate)
            {
                foreach (var stop in stops)
                    Invoke(stop.Type, stop.MethodName);
                HostingEnvironment.UnregisterObject(this);
            }
        }
    }
}
