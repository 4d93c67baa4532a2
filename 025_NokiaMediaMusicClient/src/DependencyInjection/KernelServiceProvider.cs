using System;
using System.Reflection;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Looks a service up by its type in the app's dependency set-up: the service IFoo (or Foo) is
    /// what Kernel_Foo.Get() returns, first among the app's kernels, then among the audio agent's.
    /// </summary>
    [CoverageExclude]
    public sealed class KernelServiceProvider : IServiceProvider
    {
        private static readonly string[] KernelNamespaces =
        {
            "Nokia.Media.MusicClient.DependencyInjection",
            "Nokia.Media.AudioAgent.Core.DependencyInjection"
        };

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            var name = serviceType.Name;
            if (serviceType.IsInterface && name.Length > 1 && name[0] == 'I' && char.IsUpper(name[1]))
            {
                name = name.Substring(1);
            }

            var assembly = typeof(KernelServiceProvider).Assembly;
            foreach (var ns in KernelNamespaces)
            {
                var kernel = assembly.GetType(ns + ".Kernel_" + name, false);
                var get = kernel != null ? kernel.GetMethod("Get", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int) }, null) : null;
                if (get != null && serviceType.IsAssignableFrom(get.ReturnType))
                {
                    return get.Invoke(null, new object[] { 0 });
                }
            }

            return null;
        }
    }
}
