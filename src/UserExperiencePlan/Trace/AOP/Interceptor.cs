namespace BrileTia.UserExperiencePlan.Trace.AOP
{
    public class Interceptor
    {
        /// <summary>
        /// 用来捕获AOP操作的情况
        /// </summary>
        /// <param name="message"></param>
        public static void Method(string message)
        {
            // All intercepted calls share the one "Method" tag, so the message itself must
            // identify the call.
            TraceHelper.Method(message, "Method");
        }
    }
}
