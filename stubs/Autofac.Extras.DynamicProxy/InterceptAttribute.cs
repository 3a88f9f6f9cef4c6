// Replacement for the Autofac.Extras.DynamicProxy package, which no registry here serves: the interceptor attribute.
using System;

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>
    /// Names an interceptor, resolved from the container, for the class's proxy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class InterceptAttribute : Attribute
    {
        /// <summary>
        /// Intercepts the class with the service <paramref name="interceptorServiceType"/>.
        /// </summary>
        public InterceptAttribute(Type interceptorServiceType)
        {
            InterceptorService = interceptorServiceType;
        }

        /// <summary>
        /// The interceptor's service type.
        /// </summary>
        public Type InterceptorService { get; }
    }
}
