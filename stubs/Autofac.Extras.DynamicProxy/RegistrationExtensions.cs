// Replacement for the Autofac.Extras.DynamicProxy package, which no registry here serves: class proxies over Castle.Core.
using System;
using System.Linq;
using Autofac.Builder;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>
    /// Interception for Autofac registrations.
    /// </summary>
    public static class RegistrationExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Makes the container build a class proxy whose virtual members run through the
        /// interceptors named by the class's <see cref="InterceptAttribute"/>s.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> EnableClassInterceptors<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration)
            where TActivatorData : ReflectionActivatorData
        {
            Type type = registration.ActivatorData.ImplementationType;
            Type[] interceptors = type.GetCustomAttributes(typeof(InterceptAttribute), true)
                .Select(a => ((InterceptAttribute)a).InterceptorService).ToArray();
            registration.ActivatorData.ImplementationType =
                Generator.ProxyBuilder.CreateClassProxyType(type, Type.EmptyTypes, ProxyGenerationOptions.Default);
            return registration.OnPreparing(e =>
            {
                var instances = interceptors.Select(t => (IInterceptor)e.Context.Resolve(t)).ToArray();
                e.Parameters = new Parameter[] { new PositionalParameter(0, instances) }.Concat(e.Parameters);
            });
        }
    }
}
