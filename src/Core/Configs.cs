/*
 * Runs the load step at most once per instance, tracked by _isLoad. Load is virtual so the
 * HookInterceptor named in the Intercept attribute can wrap it through an Autofac class proxy.
 */
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

//配置文件
namespace BrileTia.Core
{
    /// <summary>
    /// 配置加载类
    /// </summary>
    [Intercept(typeof (HookInterceptor))]
    public class Configs
    {
        #region 变量区

        /// <summary>
        /// 当前是否加载完成变量值
        /// </summary>
        private bool _isLoad;

        #endregion

        #region configs

        /// <summary>
        /// 一次性加载配置，避免重复加载
        /// </summary>
        public virtual void Load()
        {
            //该方法被执行过一次，则直接返回，避免重复加载
            if (_isLoad)
                return;
            _isLoad = true;
        }

        #endregion
    }
}
