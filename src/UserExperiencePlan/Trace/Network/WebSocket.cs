using System;
using WebSocketSharp;

namespace BrileTia.UserExperiencePlan.Trace.Network
{
    /// <summary>
    ///  websocket网络请求类
    /// </summary>
    public class WebSocket
    {
        /// <summary>
        /// 长连接打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Opened(object sender, EventArgs e)
        {
            // Each handler matches a websocket-sharp event signature so it can be attached
            // directly. The second argument is the tag that tells the entries apart in the network
            // trace.
            TraceHelper.Network("长连接打开", "WebSocket-Opened");
        }

        /// <summary>
        /// 长连接关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Close(object sender, EventArgs e)
        {
            TraceHelper.Network("长连接关闭", "WebSocket-Close");
        }

        /// <summary>
        /// 长链接重连
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ReConnect(object sender, EventArgs e)
        {
            TraceHelper.Network("长连接重连", "WebSocket-ReConnect");
        }

        /// <summary>
        /// 接收
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Receive(object sender, MessageEventArgs e)
        {
            // Traces the received text as it arrives.
            TraceHelper.Network(e.Data, "WebSocket-Receive");
        }

        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Send(object sender, EventArgs e)
        {
            // The sender's string form is traced because plain EventArgs carries no payload.
            TraceHelper.Network(sender.ToString(), "WebSocket-Send");
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Error(object sender, ErrorEventArgs e)
        {
            // Traces the full exception text, including the stack trace.
            TraceHelper.Network(e.Exception.ToString(), "WebSocket-Error");
        }
    }
}
