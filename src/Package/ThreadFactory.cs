using System;
using System.Threading;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

namespace BrileTia.Package
{
    /// <summary>
    /// Runs work on threads of its own; an exception is reported, never thrown to the thread's top.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class ThreadFactory
    {
        /// <summary>
        /// Runs the action once on a new thread.
        /// </summary>
        public virtual void New(Action action, bool isBackground)
        {
            Thread thread = new Thread(() => Run(action));
            thread.IsBackground = isBackground;
            thread.Start();
        }

        /// <summary>
        /// Runs the action every ms milliseconds on a background thread; a failed run does not end the cycle.
        /// </summary>
        public virtual void Cycle(Action action, int ms)
        {
            New(() =>
            {
                while (true)
                {
                    Run(action);
                    Thread.Sleep(ms);
                }
            }, true);
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception error)
            {
                C.ReportError(error);
            }
        }
    }
}
