/*
 * Appends error entries to Bin\Data\Error.db under the startup folder, one JSON object per line,
 * each with types, content and a fixed version of 11. Write serializes its appends through a
 * per-instance lock, and Re takes the same lock. A static constructor creates the shared Singleton
 * instance.
 */
#region using

using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

#endregion

namespace BrileTia.Core.Error
{
    #region 错误信息记录类

    /// <summary>
    /// 错误信息记录类
    /// </summary>
    public class ErrorLog
    {
        #region 单实例

        /// <summary>
        /// 单实例
        /// </summary>
        public static ErrorLog Singleton = null;

        static ErrorLog()
        {
            // The static constructor runs once before the type is first used, so Singleton is
            // always null here and exactly one instance is made.
            if (ErrorLog.Singleton == null)
            {
                ErrorLog.Singleton = new ErrorLog();
            }
        }

        #endregion

        #region 变量区

        /// <summary>
        /// 锁对象
        /// </summary>
        private object _lock = new object();


        /// <summary>
        /// 记录日志文件地址
        /// </summary>
        private string _filePath = System.Windows.Forms.Application.StartupPath + "\\Bin\\Data\\Error.db";

        /// <summary>
        /// 版本号
        /// </summary>
        private string _version = "";

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ErrorLog()
        {
            this._version = "11";
        }

        #endregion

        #region Re

        public void Re()
        {
            lock (_lock)
            {
                // Reads the whole file and closes it at once.
                File.ReadAllLines(_filePath, Encoding.UTF8);
            }
        }

        #endregion

        #region 写入数据信息

        /// <summary>
        /// 写入数据信息
        /// </summary>
        public void Write(string type, string content)
        {
            // The lock keeps lines written by two threads through this instance from interleaving.
            lock (_lock)
            {
                // For type net and content timeout, the line is
                // {"types":"net","content":"timeout","version":"11"}.
                string value = Newtonsoft.Json.JsonConvert.SerializeObject(new JObject()
                                                                                   {
                                                                                       ["types"] = type,
                                                                                       ["content"] = content,
                                                                                       ["version"] = this._version
                                                                                   });
                List<string> list = new List<string>();
                list.Add(value);
                // AppendAllLines creates the file if needed but throws when the Bin\Data folder is
                // missing. Each call adds exactly one line.
                System.IO.File.AppendAllLines(_filePath, list, Encoding.UTF8);
            }
        }

        #endregion 
    }

    #endregion
}
