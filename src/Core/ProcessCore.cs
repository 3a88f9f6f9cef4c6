using System;

namespace BrileTia.Core
{
    /// <summary>
    /// Raises application events. Oauth, OnConfigLoadComplete and OnAuthSuccess invoke without a
    /// null check, so a subscriber must be attached first.
    /// </summary>
    public class ProcessCore
    {
        #region Oauth认证事件区

        /// <summary>
        /// Oauth认证事件区
        /// </summary>
        public event EventHandler OauthEvent;

        public event EventHandler UnOauthEvent;

        #endregion

        #region 登陆管理事件区

        /// <summary>
        /// 登录管理事件区
        /// </summary>
        public event EventHandler LoginEvent;

        public event EventHandler LogoutEvent;

        #endregion

        #region 配置数据初始事件区

        public event EventHandler ConfigLoadCompleteEvent;

        #endregion

        #region 认证完成事件区

        /// <summary>
        /// 认证完成事件区
        /// </summary>
        public event EventHandler AuthSuccessEvent;

        #endregion

        #region 触发认证环节方法区

        /// <summary>
        /// 触发认证环节方法区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Oauth(object sender, EventArgs e)
        {
            // Throws NullReferenceException if nothing is subscribed.
            OauthEvent(sender, e);
        }

        /// <summary>
        /// 取消认证环节方法区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnUnOauth(object sender, EventArgs e)
        {
            // Unlike Oauth, this one tolerates having no subscribers.
            if (UnOauthEvent != null)
            {
                UnOauthEvent(sender, e);
            }
        }

        #endregion

        #region 触发读入配置加载完毕环节方法区

        /// <summary>
        /// 触发读入配置加载完毕环节方法区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnConfigLoadComplete(object sender, EventArgs e)
        {
            ConfigLoadCompleteEvent(sender, e);
        }

        #endregion

        #region 触发认证完成方法区

        /// <summary>
        /// 触发认证完成方法区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAuthSuccess(object sender, EventArgs e)
        {
            AuthSuccessEvent(sender, e);
        }

        #endregion
    }
}
