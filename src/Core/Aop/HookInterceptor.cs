using Castle.DynamicProxy;

namespace BrileTia.Core.Aop
{
    /// <summary>
    /// Traces each intercepted call, then lets it go on.
    /// </summary>
    public class HookInterceptor : IInterceptor
    {
        public void Intercept(IInvocation invocation)
        {
            UserExperiencePlan.Trace.AOP.Interceptor.Method(invocation.TargetType.FullName + "." + invocation.Method.Name);
            invocation.Proceed();
        }
    }
}
