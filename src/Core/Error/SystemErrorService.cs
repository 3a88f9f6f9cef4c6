/*
 * Queues error records as JSON lines in memory and rewrites the whole queue to ErrorLog.db after
 * each change. A background thread drains the queue, posting one record every five seconds. Add
 * appends under _lock, First removes the oldest record under the same lock, and Working sends that
 * record as a form-encoded string to GlobalConfig.ErrorCollectURL. Start runs Init, which reloads
 * the file into the list, before the loop begins.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;
using BrileTia.Config;
using BrileTia.Http;
using BrileTia.Utility;
using System.Windows.Forms;

#endregion

namespace BrileTia.Core.Error
{
    class SystemErrorService
    {
        #region 单例容器

        /// <summary>
        /// 单例容器
        /// </summary>
        public static SystemErrorService Singleton = null;

        /// <summary>
        /// 静区构造函数用于产生单例对象
        /// </summary>
        static SystemErrorService()
        {
            // The static constructor runs once, so this check always finds null.
            if (SystemErrorService.Singleton == null)
            {
                SystemErrorService.Singleton = new SystemErrorService();
            }
        }

        #endregion

        #region 变量区

        /// <summary>
        /// 错误日志
        /// </summary>
        List<string> errorArray = new List<string>();

        /// <summary>
        /// 锁对象
        /// </summary>
        private object _lock = new object();

        #endregion

        #region 获取本地文件地址

        /// <summary>
        /// 获取本地文件地址
        /// </summary>
        /// <returns></returns>
        private string GetPath()
        {
            return Application.StartupPath + "\\Bin\\Data\\ErrorLog.db";
        }

        #endregion 

        #region 启动错误日志上传线程

        /// <summary>
        /// Each call starts another thread that runs Init and then Working, which never returns.
        /// Init finishes before the first record is taken.
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(() =>
            {
                this.Init();
                this.Working();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        #endregion

        #region 识别网络状态并更新

        /// <summary>
        /// 识别网络状态并更新
        /// </summary>
        private void Working()
        {
            // Once a network check succeeds, online stays true and is not checked again.
            bool online = false;
            while (true)
            {
                try
                {
                    //检测网络是否可用
                    if (!online)
                    {
                        online = AppReady.IsNetworkOnline();
                    }
                    
                    //如果检测为非连接，则跳过本次循环等待下次检测
                    if (!online)
                    {
                        // The continue still passes through finally, so an offline check is
                        // retried every five seconds rather than in a tight loop.
                        continue;
                    }

                    //从本地存储中提取数据——并保存原本文件信息
                    string json = this.First();

                    //如果读取出来的json信息为空，则跳出本次循环
                    if (string.IsNullOrEmpty(json) || json == "[]")
                    {
                        // An empty queue makes First return null, so this skip is the idle path
                        // that waits five seconds before looking again.
                        continue;
                    }

                    //将读取出来的JSON数据转换成jobject类型。
                    JToken data = JToken.Parse(json);
                    if (data == null)
                    {
                        continue;
                    }
                    //创建webclient对象
                    var webclient = new WebclientFactory();
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    // Records from Add always carry the assembly version, so the fallback applies
                    // only to lines read by Init that lack a version key.
                    string version = data["version"] != null ? data["version"].ToString() : "1.0.0.1";
                    string computerId = GlobalObject.ClientConfig != null  ? GlobalObject.ClientConfig.ComputerId.ToString() : "0";
                    
                    // types is placed unencoded. content is serialized again as a JSON string and
                    // then URL-encoded, so content abc is sent with its quotes as %22abc%22.
                    string ipData = "computer_id=" + computerId + "&version=" + version + "&from_drive=pc&types=" +
                                    data["types"]
                                    + "&content=" + HttpUtility.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(data["content"]),
                                        System.Text.Encoding.UTF8);
                    //发送post请求
                    webclient.UploadString(GlobalConfig.ErrorCollectURL + "&t="+ TimesHelper.TimeStamp(true) + "", ipData);
                }
                catch (Exception ex)
                {
                    // Any exception from parsing or sending goes to C.ReportError, and the loop
                    // carries on.
                    C.ReportError(ex, 1, "");
                }
                finally
                {
                    // Every pass, including skipped ones, waits five seconds, which allows at most
                    // one upload per five seconds.
                    Thread.Sleep(5000); //睡眠5s
                }
            }
        }

        #endregion

        #region 第一条数据

        /// <summary>
        /// 第一条数据 - 出队
        /// </summary>
        /// <returns></returns>
        private string First()
        {
            lock (_lock)
            {
                if (this.errorArray.Count == 0)
                {
                    return null;
                }
                // The record leaves both the list and the file before Working sends it, and the
                // catch in Working does not add it back.
                string line = this.errorArray[0];
                this.errorArray.RemoveAt(0);
                this.Save();
                return line;
            }
            
        }

        #endregion

        #region 添加错误数据

        /// <summary>
        /// 添加错误数据
        /// 
        /// 组合为JSON字符串进行缓存在用户本地文件中
        /// 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="content"></param>
        public void Add(string type, string content)
        {
            lock (_lock)
            {
                JObject jhash = new JObject();
                jhash["types"] = type;
                jhash["content"] = content;
                jhash["version"] = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Once 5000 records are queued, further calls return here and the new record is
                // dropped without saving.
                if (this.errorArray.Count >= 5000)
                {
                    return;
                }
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(jhash);
                this.errorArray.Add(json);
                // Save takes no lock itself. Add and First call it while holding _lock, so the
                // file write cannot interleave with list changes.
                this.Save();
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                string file = this.GetPath();
                if (File.Exists(file))
                {
                    // Replaces the list under the lock, with the file that each Add before Init has saved.
                    lock (_lock)
                    {
                        errorArray = File.ReadAllLines(file, Encoding.UTF8).ToList();
                    }
                }
            }
            catch (Exception e)
            {
                this.Add("SystemErrorService/Init", e.ToString());
            }
        }

        #endregion

        #region 写入

        /// <summary>
        /// 保存至本地文件
        /// </summary>
        public void Save()
        {
            File.WriteAllLines(this.GetPath(), errorArray, Encoding.UTF8);
        }

        #endregion

        #region 将错误信息保存至本地

        /// <summary>
        /// 将错误信息保存至本地
        /// </summary>
        /// <param name="message"></param>
        public void SaveLocal(string message)
        {
            #region 错误异常保存至本地

            try
            {
                // Writes to a different folder from the queue file and swallows every exception,
                // so a failed write is silent.
                string filePath = GlobalData.StartupPath + "\\Bin\\Debug\\UnhandledException.txt";
                File.AppendAllText(filePath, message + "\r\n");
            }
            catch (Exception ex)
            {
            }

            #endregion
        }

        #endregion 

    }
}
