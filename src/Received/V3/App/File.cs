/*
 * Serves v3 app requests about files on this PC: preview, share and send-to-computer uploads to a
 * cloud bucket; downloads into local folders, with pause, resume and cancel; and delete, rename,
 * move and create operations. Each handler reads fields under the request's "data" object and
 * resolves any path starting with "<" through RouteHelper.ReplaceTags. It then does the file or
 * HTTP work and replies by pushing a "pc/push/app", version "v3" envelope over
 * GlobalPackage.Websocket, or through C.ToApp for preview. Downloads from Upload_Multiple_File run
 * on their own threads through GlobalObject.DownloaderXFactory, and the two static callbacks share
 * static per-id timing and completion state. Every HttpAPI response counts as successful only when
 * its "code" equals 100.
 */
using BrileTia.Config;
using BrileTia.Core.API;
using BrileTia.Core.Software;
using BrileTia.Package.Cloud;
using BrileTia.Utility;
using BrileTia.Utility.DownloadHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace BrileTia.Received.V3.App
{
    /// <summary>
    /// Holds no instance state; the only shared state is the static fields used by the download
    /// callbacks and the two progress throttles, so all instances and threads see the same values.
    /// </summary>
    public class File
    {
        /// <summary>
        /// v3/app/file/preview
        /// </summary>
        /// <param name="data"></param>
        public void Preview(Newtonsoft.Json.Linq.JToken data)
        {

            // The same object serves as the missing-file reply and, after "data" is replaced
            // below, as the success or failure payload.
            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();

            // There is no try block in this method, so an exception from reading these fields,
            // hashing the file or calling HttpAPI or QCloud goes up to the caller and no reply is
            // sent.
            string path = data["data"]["path"].ToString();

            string platform = data["data"]["platform"].ToString();

            string user_id = data["data"]["user_id"].ToString();

            // Paths starting with "<" carry tags that RouteHelper.ReplaceTags turns into a real
            // path; any other path is used exactly as received.
            if (path.StartsWith("<"))
            {
                path = RouteHelper.ReplaceTags(path);
            }


            // File.Exists is false for directories, so a folder path takes this branch as well as
            // a missing file.
            if (!System.IO.File.Exists(path))
            {
                // This reply carries GlobalData.USERID rather than the request's user_id, plus the
                // resolved path and the whole request, with code 101.
                retJson["user_id"] = Config.GlobalData.USERID;
                retJson["path"] = path;
                retJson["data"] = data;
                C.ToApp("app/file/preview", 101, retJson, "文件预览失败,文件路径不存在");
                return;
            }

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);

            // The content hash is part of the key, so the same content from the same user and
            // platform on the same day maps to one key, and ValidateFile can then skip the upload.
            string md5 = FileOperateHelper.GetMD5HashFromFile(path);

            // Example: platform "win", user_id "7", MD5 "ab12" and file "a.txt" give
            // "preview/win/<yyyyMMdd>/7/7_ab12_a.txt", where the middle part is today's date.
            string saveFile = "preview/" + platform + "/" + DateTime.Now.ToString("yyyyMMdd") + "/" + user_id + "/" + user_id + "_" + md5 + "_" + fileInfo.Name;

            // The whole credential response, not just its data, is passed on to
            // QCloud.ValidateFile and QCloud.Upload below.
            var uploadToken = HttpAPI.Get("/pc/qcloudcossts/pc", 0);

            // A 5001 code is forwarded with its data, and because 5001 is also not 100, the next
            // check forwards it a second time and the method returns.
            if ((int)uploadToken["code"] == 5001) C.ToApp("pc/systemio/pust", 5001, uploadToken["data"], uploadToken["message"].ToString());
            if ((int)uploadToken["code"] != 100)
            {
                C.ToApp("pc/systemio/pust", (int)uploadToken["code"], null, uploadToken["message"].ToString());
                return;
            }


            // The earlier request copy under "data" is replaced; "key" and "cloud_path" both hold
            // saveFile, and "local_path" holds the resolved local path.
            retJson["data"] = new JObject();
            retJson["data"]["key"] = saveFile;
            retJson["data"]["cloud"] = "tencent";
            retJson["data"]["from_device"] = "pc";
            retJson["data"]["local_path"] = path;
            retJson["data"]["cloud_path"] = saveFile;
            retJson["data"]["content"] = FileCommon.FileToJson(fileInfo);
            retJson["data"]["service_provider"] = "qcloud";

            // When the key already exists in the bucket, success is reported without uploading
            // again; the same retJson is sent in both success branches.
            if (QCloud.ValidateFile(uploadToken, saveFile))
            {
                C.ToApp("app/file/preview", 100, retJson, "文件预览上传成功");
            }
            else
            {
                Console.WriteLine("没有上传过");

                // Only a false result from QCloud.Upload leads to code 101; an exception from it
                // is not caught here.
                if (QCloud.Upload(uploadToken, saveFile, path))
                {
                    C.ToApp("app/file/preview", 100, retJson, "文件预览上传成功");
                }
                else
                {
                    C.ToApp("app/file/preview", 101, retJson, "文件预览上传失败");
                }
            }

        }


        /// <summary>
        /// Completion callback for a download. The sender must be a
        /// DownloaderX&lt;DownloaderXModel&gt;, or the cast throws. It marks the upload record on
        /// the server, then always pushes app/file/upload_file with state "success"; only message
        /// and code change, to 100 when the server update returned 100 and to 102 otherwise.
        /// </summary>
        public static void DownloaderXFactory_DownloadFileCompleted(object sender, MultiThreadDownloader e)
        {
            // data.Data is the request entry stored by Upload_Multiple_File, so id, url and
            // file_name come from the app's original files array.
            DownloaderXModel data = ((DownloaderX<DownloaderXModel>)sender).GetData;

            // The record is updated by the entry's "id"; the push below is sent whatever this call
            // returns, as long as it does not throw.
            var updateRun = HttpAPI.Post("/pc/cloudfile/file_upload_record_update", "id=" + data.Data["id"].ToString());

            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["type"] = "pc/push/app";
            jsonObject["data"] = new JObject();
            jsonObject["version"] = "v3";
            jsonObject["data"]["type"] = "app/file/upload_file";
            jsonObject["data"]["data"] = new JObject(); jsonObject["data"]["data"]["file_url"] = data.Data["url"].ToString();
            jsonObject["data"]["data"]["file_id"] = data.Data["id"].ToString();
            jsonObject["data"]["data"]["file_name"] = data.Data["file_name"].ToString();
            jsonObject["data"]["data"]["state"] = "success";



            if ((int)updateRun["code"] == 100)
            {
                jsonObject["data"]["message"] = "文件下载完成";
                jsonObject["data"]["code"] = 100;
            }
            else
            {
                jsonObject["data"]["message"] = "服务器发生错误，文件下载失败";
                jsonObject["data"]["code"] = 102;
            }

            // Goes straight out to the app; no result of this push is checked.
            GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");

        }



        /// <summary>
        /// Keyed by DownloaderXModel.Id. Holds the time of the last backend progress notice for
        /// that download, or the time progress was last at or below 1, which starts the first
        /// 3-second window.
        /// </summary>
        static System.Collections.Concurrent.ConcurrentDictionary<int, DateTime> beginTime = new System.Collections.Concurrent.ConcurrentDictionary<int, DateTime>();
        /// <summary>
        /// Guards existList only; beginTime is a ConcurrentDictionary and needs no lock.
        /// </summary>
        static object locker = new object();

        /// <summary>
        /// Records ids whose first progress event at exactly 100 has been seen; nothing in this
        /// file removes entries.
        /// </summary>
        static Dictionary<int, bool> existList = new Dictionary<int, bool>();

        /// <summary>
        /// Progress callback for downloads created in Upload_Multiple_File. Below 100 percent,
        /// every event pushes an upload_file_progress message to the app, and at most one event
        /// every 3 seconds also sends a pc/file/download_progress notice. Events at exactly 100
        /// push nothing, which leaves the final report to the completion callback.
        /// </summary>
        public static void DownloaderXFactory_DownloadProgressChanged(object sender, MultiThreadDownloader multiThreadDownloader)
        {


            DownloaderXModel data = ((DownloaderX<DownloaderXModel>)sender).GetData;



            bool existFlag = false;
            //获取开始时间
            if (multiThreadDownloader.TotalProgress <= 1)
            {
                beginTime[data.Id] = DateTime.Now;
            }

            // Both outcomes return: the first 100-percent event for an id is recorded and dropped
            // inside the lock, and later ones set existFlag and are dropped below.
            if (multiThreadDownloader.TotalProgress == 100)
            {
                lock (locker)
                {

                    //判断存在
                    if (existList.ContainsKey(data.Id))
                    {
                        existFlag = true;
                    }
                    else
                    {
                        existList.Add(data.Id, true);
                        return;
                    }



                }
            }
            //已经存在,直接跳过
            if (existFlag) return;


            // Sent for every event below 100, with state "uploading" and the byte counts reported
            // by the downloader.
            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["type"] = "pc/push/app";
            jsonObject["data"] = new JObject();
            jsonObject["version"] = "v3";
            jsonObject["data"]["type"] = "app/file/upload_file_progress";
            jsonObject["data"]["data"] = new JObject(); jsonObject["data"]["data"]["file_url"] = data.Data["url"].ToString();
            jsonObject["data"]["data"]["file_id"] = data.Data["id"].ToString();
            jsonObject["data"]["data"]["file_name"] = data.Data["file_name"].ToString();
            jsonObject["data"]["data"]["state"] = "uploading";
            jsonObject["data"]["data"]["uploaded_bytes"] = multiThreadDownloader.TotalBytesReceived;
            jsonObject["data"]["data"]["total_bytes"] = multiThreadDownloader.Size;


            jsonObject["data"]["message"] = "文件下载进度";
            jsonObject["data"]["code"] = 100;


            GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");

            //每隔3秒通知后端一次
            TimeSpan elapsed = DateTime.Now - beginTime.GetOrAdd(data.Id, DateTime.MinValue);
            // The cast truncates, so 2.9 s counts as 2 and waits. Example: events at t=0 (progress
            // 1), t=2 and t=4 send one backend notice at t=4, and the timer then restarts from
            // t=4.
            if ((int)elapsed.TotalSeconds >= 3)
            {
                Console.WriteLine(data.Data["file_name"].ToString() + " - " + data.Data["id"].ToString() + " - " + "已下载:" + elapsed.TotalSeconds.ToString() + " 秒" + " 通知后端");
                Newtonsoft.Json.Linq.JObject content = new Newtonsoft.Json.Linq.JObject();
                content["file_url"] = data.Data["url"].ToString();
                content["file_id"] = data.Data["id"].ToString();
                content["file_name"] = data.Data["file_name"].ToString();
                content["uploaded_bytes"] = multiThreadDownloader.TotalBytesReceived;
                content["total_bytes"] = multiThreadDownloader.Size;
                Newtonsoft.Json.Linq.JObject ctxJson = new Newtonsoft.Json.Linq.JObject();
                // TaskId is the download_file_task_id returned by /pc/downloadfiletask/add when
                // the download was registered.
                ctxJson["download_file_task_id"] = data.TaskId;
                ctxJson["content"] = content;
                ctxJson["code"] = 100;
                ctxJson["message"] = "文件下载进度";
                GlobalPackage.Websocket.V3Ansy("pc/file/download_progress", ctxJson, "-1");


                // Restarting the window only after a notice keeps the backend to about one notice
                // every 3 seconds per download.
                beginTime[data.Id] = DateTime.Now;
            }

        }


        /// <summary>
        /// v3/app/file/upload_file_cancel
        /// </summary>
        /// <param name="data"></param>
        public void Upload_File_Cancel(Newtonsoft.Json.Linq.JToken data)
        {

            // Logs the raw request before anything else, so a request without data.file_id is
            // still logged before the read below throws.
            Console.WriteLine(data);

            string fileId = data["data"]["file_id"].ToString();

            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["type"] = "pc/push/app";
            jsonObject["data"] = new JObject();
            jsonObject["version"] = "v3";
            jsonObject["data"]["type"] = "app/file/upload_file_cancel";
            jsonObject["data"]["data"] = new JObject(); jsonObject["data"]["data"]["file_id"] = fileId;
            jsonObject["data"]["data"]["state"] = "cancel";



            // Any exception from Stop becomes code 102 with its message. Unlike pause and resume,
            // no return value is checked, so a Stop that returns normally always reports 100.
            try
            {
                GlobalObject.DownloaderXFactory.Stop(data["data"]["file_id"].ToString());
                jsonObject["data"]["message"] = "文件下载取消成功";
                jsonObject["data"]["code"] = 100;
            }
            catch (Exception e)
            {
                jsonObject["data"]["message"] = e.Message;
                jsonObject["data"]["code"] = 102;
            }

            // Sent on both paths, with state "cancel" in either case.
            GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");
        }


        /// <summary>
        /// v3/app/file/upload_file_pause
        /// </summary>
        /// <param name="data"></param>
        public void Upload_File_Pause(Newtonsoft.Json.Linq.JToken data)
        {
            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["type"] = "pc/push/app";
            jsonObject["data"] = new JObject();
            jsonObject["version"] = "v3";
            jsonObject["data"]["type"] = "app/file/upload_file_pause";
            jsonObject["data"]["data"] = new JObject(); jsonObject["data"]["data"]["file_id"] = data["data"]["file_id"].ToString();
            jsonObject["data"]["data"]["state"] = "paused";
            try
            {
                // A false result is turned into an exception so that the catch sends code 102 with
                // that message.
                if (!GlobalObject.DownloaderXFactory.Pause(data["data"]["file_id"].ToString()))
                {
                    throw new Exception("文件下载暂停失败");
                }
                // Success is set before the backend calls; if the detail or pause request then
                // throws, the catch overwrites it with 102, though the local download is already
                // paused.
                jsonObject["data"]["message"] = "文件下载暂停成功";
                jsonObject["data"]["code"] = 100;


                // Looks up the backend task for this file with download_type=upload; a non-100
                // answer skips the backend pause but the reply stays 100.
                var downloadTask = HttpAPI.Post("/pc/downloadfiletask/detail",
                    "file_id=" + data["data"]["file_id"].ToString() + "&download_type=upload");

                if ((int)downloadTask["code"] == 100)
                {
                    string downloadFileTaskId = downloadTask["data"]["id"].ToString();

                    Console.WriteLine(downloadFileTaskId);

                    // The backend's answer is only printed; its code does not affect the reply.
                    Console.WriteLine(HttpAPI.Post("/pc/downloadfiletask/pause",
                    "download_file_task_id=" + downloadFileTaskId));

                }


            }
            catch (Exception e)
            {
                jsonObject["data"]["message"] = e.Message;
                jsonObject["data"]["code"] = 102;
            }

            GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");
        }

        /// <summary>
        /// v3/app/file/upload_file_restart
        /// </summary>
        /// <param name="data"></param>
        public void Upload_File_Restart(Newtonsoft.Json.Linq.JToken data)
        {

            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["type"] = "pc/push/app";
            jsonObject["data"] = new JObject();
            jsonObject["version"] = "v3";
            jsonObject["data"]["type"] = "app/file/upload_file_restart";
            jsonObject["data"]["data"] = new JObject(); jsonObject["data"]["data"]["file_id"] = data["data"]["file_id"].ToString();
            jsonObject["data"]["data"]["state"] = "restart";
            try
            {
                // Same flow as Upload_File_Pause, using Resume and /pc/downloadfiletask/continue;
                // a false result becomes a 102 reply.
                if (!GlobalObject.DownloaderXFactory.Resume(data["data"]["file_id"].ToString()))
                {
                    throw new Exception("文件恢复下载失败");
                }
                jsonObject["data"]["message"] = "文件恢复下载成功";
                jsonObject["data"]["code"] = 100;


                var downloadTask = HttpAPI.Post("/pc/downloadfiletask/detail",
                   "file_id=" + data["data"]["file_id"].ToString() + "&download_type=upload");

                // A non-100 detail answer skips the backend continue call, and the reply still
                // reports 100.
                if ((int)downloadTask["code"] == 100)
                {
                    string downloadFileTaskId = downloadTask["data"]["id"].ToString();
                    Console.WriteLine(downloadFileTaskId);

                    Console.WriteLine(HttpAPI.Post("/pc/downloadfiletask/continue",
                    "download_file_task_id=" + downloadFileTaskId));
                
                }
            }
            catch (Exception e)
            {
                jsonObject["data"]["message"] = e.Message;
                jsonObject["data"]["code"] = 102;
            }

            GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");
        }






        /// <summary>
        /// v3/app/file/upload_file
        /// </summary>
        /// <param name="data"></param>
        public void Upload_Multiple_File(Newtonsoft.Json.Linq.JToken data)
        {
            // Created before the try so that the catch can fill and send it; on success this
            // handler pushes nothing itself.
            Newtonsoft.Json.Linq.JObject jsonObject = new Newtonsoft.Json.Linq.JObject();
            jsonObject["data"] = new JObject();

            // Declared outside the try so the catch can report which entry failed: the id of the
            // entry being processed, or the initial value if the failure came before the loop.
            string id = string.Empty;


            try
            {

                // Reading any of these fields throws into the catch when the key is absent.
                var type = data["type"].ToString();
                var computerId = data["data"]["computer_id"].ToString();
                var userId = data["data"]["user_id"].ToString();
                var platform = data["data"]["platform"].ToString();
                var fileArray = data["data"]["files"].ToList();


                jsonObject["type"] = "pc/push/app";
                jsonObject["version"] = "v3";
                jsonObject["data"]["type"] = "app/file/upload_file";

                jsonObject["data"]["data"] = new JObject();

                // Entries are handled in order; an exception on one stops the rest, while
                // downloads already started on their threads keep running.
                foreach (var f in fileArray)
                {

                    id = f["id"].ToString();

                    string file_path = f["file_path"].ToString();
                    if (file_path.StartsWith("<"))
                    {
                        file_path = RouteHelper.ReplaceTags(file_path);
                    }

                    // LocalFileName keeps only the last path segment, so a file_name of
                    // "docs/a.txt" saved to "D:\\in" becomes "D:\\in\\" plus the fixed prefix plus
                    // "a.txt".
                    string savePathFile = file_path + "\\HiPC上传_" + LocalFileName(f["file_name"]?.ToString());

                    // Overwritten for each entry, so the catch reply carries the URL, id and name
                    // of the entry that failed.
                    jsonObject["data"]["data"]["file_url"] = f["url"].ToString();
                    jsonObject["data"]["data"]["file_id"] = f["id"].ToString();
                    jsonObject["data"]["data"]["file_name"] = f["file_name"].ToString();

                    // A missing target folder throws, which reports this entry to
                    // /pc/cloudfile/file_upload_failed and stops the loop.
                    if (!Directory.Exists(file_path))
                    {
                        throw new Exception("文件目录不存在");
                    }

                    // The backend task is registered before any download starts; a non-100 answer
                    // silently skips this entry without an error reply.
                    var response = HttpAPI.Post("/pc/downloadfiletask/add",
                     string.Format("download_type=upload&file_id={0}&user_id={1}", f["id"].ToString(), GlobalData.USERID));

                    if ((int)response["code"] == 100)
                    {


                        // One thread per entry. f, response and savePathFile are fresh for each
                        // iteration, so each thread sees its own entry. An exception thrown inside
                        // the thread is not caught by the surrounding try.
                        var thread = new Thread(() =>
                        {
                            DownloaderXModel entity = new DownloaderXModel();
                            // Convert.ToInt32 turns the id into the integer key used by beginTime
                            // and existList in the progress callback.
                            entity.Id = Convert.ToInt32(f["id"]);
                            entity.key = f["url"].ToString();
                            entity.Name = f["file_name"].ToString();
                            entity.Data = f;
                            entity.TaskId = response["data"]["download_file_task_id"].ToString();

                            // The factory is keyed by the file id string; a null result is only
                            // logged, and no reply reaches the app.
                            var downloadX = GlobalObject.DownloaderXFactory.Create(f["id"].ToString(), entity);
                            if (downloadX != null)
                            {
                                // The returned task is not awaited, so the thread ends once the
                                // download has started.
                                downloadX.DownloadFileTaskAsync(f["url"].ToString(), savePathFile);
                            }
                            else
                            {
                                Console.WriteLine("创建下载文件失败,失败原因文件id: " + f["id"].ToString() + " 已经存在。");
                            }

                        });

                        thread.Start();

                    }



                }





            }
            catch (Exception e)
            {

                // The failure is reported to the server with the fixed code "1001" and the id
                // captured in the loop.
                Dictionary<string, string> updatePostData = new Dictionary<string, string>
                {
                        {"id",id },
                        {"message",e.Message },
                        {"code","1001" }
                };

                HttpAPI.Post("/pc/cloudfile/file_upload_failed", updatePostData);


                // The app reply goes under data.data, next to the URL, id and name of the failed
                // entry.
                jsonObject["data"]["data"]["message"] = e.Message;
                jsonObject["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", jsonObject, "-1");
            }


        }

        /// <summary>
        /// v3/app/file/share_file
        /// </summary>
        /// <param name="data"></param>
        public void Sharefile(Newtonsoft.Json.Linq.JToken data)
        {
            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();
            try
            {

                // Unlike Preview, this handler reads the path from "file", and all failures below
                // end in the single catch, which replies with code 102.
                string path = data["data"]["file"].ToString(); //文件路径
                string platform = data["data"]["platform"].ToString();
                string user_id = data["data"]["user_id"].ToString();

                if (path.StartsWith("<"))
                {
                    path = RouteHelper.ReplaceTags(path);
                }

                retJson["type"] = "pc/push/app";
                retJson["version"] = "v3";
                retJson["data"]["type"] = "app/file/share_file";

                retJson["data"]["data"] = new JObject();
                retJson["data"]["data"]["file_path"] = path;


                // Thrown rather than replied directly, so the catch reports it with code 102.
                if (!System.IO.File.Exists(path))
                {
                    throw new Exception("分享的文件不存在");
                }

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                // The hash drives the server-side duplicate check, so identical content already
                // stored by anyone is shared without uploading again.
                string md5 = FileOperateHelper.GetMD5HashFromFile(path);




                //分享的文件存储桶地址
                long tempNewTime = new SystemData().TimeStamp(DateTime.Now, true);

                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);


                // Example: platform "win", file "report.pdf" and stamp 1700 give
                // "/share/win/<yyyyMMdd>/report_1700.pdf". Unlike the preview key, this one starts
                // with "/" and omits the user and hash.
                string saveFile = "/share/" + platform + "/" + DateTime.Now.ToString("yyyyMMdd") + "/" + fileNameWithoutExtension + "_" + tempNewTime + fileInfo.Extension;

                // Fetched with POST here, unlike the GET in Preview; any code other than 100 is
                // thrown with the server's message.
                var qcloudstsData = HttpAPI.Post("/pc/qcloudcossts/pc", "");

                if ((int)qcloudstsData["code"] == 100)
                {

                    //验证MD5的存储桶是否存在文件
                    var md5CheckRun = HttpAPI.Post("/pc/cloudfile/file_md5_check", "file_md5=" + md5);

                    // A failed duplicate check is thrown with the server's message, so nothing is
                    // uploaded.
                    if ((int)md5CheckRun["code"] == 100)
                    {
                        var alreadyUploadFile = md5CheckRun["data"];

                        // When the check returns an existing record, that record is shared; when
                        // it returns no record, the file is uploaded below.
                        if (JsonConvert.DeserializeObject(alreadyUploadFile.ToString()) != null)
                        {

                            // Shares the existing cloud file by its id under this file's local
                            // name for the requesting user_id, with is_right_click set to "0".
                            Dictionary<string, string> addMd5PostData = new Dictionary<string, string>
                                {
                                    {"cloudfile_id",alreadyUploadFile["id"].ToString() },
                                   {"file_name",fileInfo.Name},
                                   {"is_right_click","0"},
                                   {"user_id",user_id}
                                };

                            var addFilesharev2Run = HttpAPI.Post("/pc/sharefilev2/addmd5", addMd5PostData);
                            if ((int)addFilesharev2Run["code"] == 100)
                            {
                                retJson["data"]["data"]["message"] = "文件分享成功";
                                retJson["data"]["data"]["code"] = 100;
                                // user_id and file_key come from the existing record, so they can
                                // name another uploader and key, not this user's saveFile.
                                retJson["data"]["data"]["user_id"] = alreadyUploadFile["user_id"];
                                retJson["data"]["data"]["file_key"] = alreadyUploadFile["file_key"];
                                retJson["data"]["data"]["file_name"] = fileInfo.Name;
                                retJson["data"]["data"]["encryption_key"] = addFilesharev2Run["data"]["encryption_key"];
                                Console.WriteLine(retJson);
                                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
                            }
                            else throw new Exception(addFilesharev2Run["message"].ToString());
                        }
                        else
                        {

                            //上传文件到存储桶
                            if (QCloud.Upload(qcloudstsData, saveFile, path, UploadProgress))
                            {


                                // Records the new key, name, path, size, hash and user on the
                                // server, with context holding the serialized credential data.
                                Dictionary<string, string> postData = new Dictionary<string, string>
                                {
                                   {"file_key",saveFile },
                                   {"file_name",fileInfo.Name.Trim()},
                                   {"file_path",path},
                                   {"filesize",fileInfo.Length.ToString()},
                                   {"file_md5",md5 },
                                   {"user_id",user_id },
                                   {"context",JsonConvert.SerializeObject(qcloudstsData["data"] )}
                                };

                                //成功后记录到日志
                                var shareAddRun = HttpAPI.Post("/pc/cloudfile/shareadd", postData);

                                if ((int)shareAddRun["code"] == 100)
                                {
                                    retJson["data"]["data"]["message"] = "文件分享成功";
                                    retJson["data"]["data"]["code"] = 100;
                                    // This branch reports GlobalData.USERID, while the duplicate
                                    // branch reports the existing record's owner.
                                    retJson["data"]["data"]["user_id"] = GlobalData.USERID ;
                                    retJson["data"]["data"]["file_key"] = saveFile ;
                                    retJson["data"]["data"]["file_name"] = fileInfo.Name;
                                    retJson["data"]["data"]["encryption_key"] = shareAddRun["data"]["encryption_key"];
                                    Console.WriteLine(retJson);
                                    GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
                                }
                                else throw new Exception(shareAddRun["message"].ToString());
                            }
                            else
                            {
                                // An upload that returns false is reported with code 101 and the
                                // hash, then also logged to the server through SendToServer.
                                retJson["data"]["data"]["message"] = "文件上传存储桶失败";
                                retJson["data"]["data"]["code"] = 101;
                                retJson["data"]["data"]["file_md5"] = md5;
                                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

                                //记录到服务器
                                SendToServer(fileInfo, "文件上传存储桶失败", "share_file");
                            }
                        }
                    }
                    else throw new Exception(md5CheckRun["message"].ToString());
                }
                else throw new Exception(qcloudstsData["message"].ToString());

            }
            catch (Exception e)
            {

                retJson["data"]["data"]["message"] = e.Message;
                retJson["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

            }


        }


        /// <summary>
        /// v3/app/file/delfile
        /// </summary>
        /// <param name="data"></param>
        public void Delfile(Newtonsoft.Json.Linq.JToken data)
        {

            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();

            // Holds a JSON array of paths encoded as a string, for example
            // ["C:\\a.txt","<tag>\\b.txt"], which is parsed below.
            string path = data["data"]["path"].ToString(); //是一个JSON格式的字符串list

            retJson["type"] = "pc/push/app";
            retJson["version"] = "v3";
            retJson["data"]["type"] = "app/file/delfile";
            retJson["data"]["data"] = new JObject();


            try
            {

                // A value that is not a JSON array fails the cast, which the catch reports as code
                // 102.
                JArray jsonArray = (JArray)JsonConvert.DeserializeObject(path);

             


                // An empty array is rejected with code 102 before anything is touched.
                if (jsonArray.Count == 0)
                {
                    throw new Exception("文件不能为空");
                }


                foreach (var item in jsonArray)
                {

                    string strFilePath = item.ToString();

                    if (strFilePath.StartsWith("<"))
                    {
                        strFilePath = RouteHelper.ReplaceTags(strFilePath);
                    }

                    // A true result means the item is refused: it gets a 101 reply and is not
                    // moved.
                    if (FileCommon.IsFileDelete(strFilePath))
                    {
                        retJson["data"]["data"]["message"] = "文件权限过高,无法删除!";
                        retJson["data"]["data"]["file_path"] = strFilePath;
                        retJson["data"]["data"]["code"] = 101;
                        GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

                    }
                    else
                    {
                        // A nonzero result from MoveToTrash means failure and gets its own 101
                        // reply; the loop then goes on to the next path.
                        if (FileCommon.MoveToTrash(strFilePath) != 0)
                        {
                            retJson["data"]["data"]["message"] = "文件删除失败";
                            retJson["data"]["data"]["file_path"] = strFilePath;
                            retJson["data"]["data"]["code"] = 101;
                            GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
                        }
                    }


                }

                // Sent after the loop even when some items failed, so the app may get 101 replies
                // followed by this 100.
                retJson["data"]["data"]["message"] = "文件删除完成";
                retJson["data"]["data"]["code"] = 100;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

            }
            catch (Exception e)
            {

                retJson["data"]["data"]["message"] = e.Message;
                retJson["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

            }

        }

        /// <summary>
        /// v3/app/file/movefile
        /// </summary>
        /// <param name="data"></param>
        public void Movefile(Newtonsoft.Json.Linq.JToken data)
        {

            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();

            retJson["type"] = "pc/push/app";
            retJson["version"] = "v3";
            retJson["data"]["type"] = "app/file/movefile";
            retJson["data"]["data"] = new JObject();

            try
            {


                // No "<" tag resolution is applied here, so both paths must be real paths as
                // received.
                string sourcePath = data["data"]["source_path"].ToString();
                string newPath = data["data"]["new_path"].ToString();

                

                // The source must be an existing directory; a file path takes this branch and
                // fails.
                if (!Directory.Exists(sourcePath))
                {
                    throw new Exception("文件路径不存在");
                }

                // Both a false result and any exception end in the catch, which logs the real
                // reason and replies with a generic failure message.
                if (!FileCommon.ReName(sourcePath, newPath))
                {
                    throw new Exception("文件重命名失败");
                }

                retJson["data"]["data"]["message"] = "文件重命名成功";
                retJson["data"]["data"]["code"] = 100;

            }
            catch (Exception e)
            {
                Console.WriteLine("文件重命名发生错误，" + e.Message);

                retJson["data"]["data"]["message"] = "文件重命名失败";
                retJson["data"]["data"]["code"] = 102;

            }
            // One reply is sent for either outcome.
            GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

        }

        /// <summary>
        /// v3/app/file/removefile
        /// </summary>
        /// <param name="data"></param>
        public void Removefile(Newtonsoft.Json.Linq.JToken data)
        {

            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();


            retJson["type"] = "pc/push/app";
            retJson["version"] = "v3";
            retJson["data"]["type"] = "app/file/removefile";
            retJson["data"]["data"] = new JObject();

            try
            {
                // "path" is a JSON array string of items to move, and "source_path" is the folder
                // they are moved into.
                JArray jsonArray = (JArray)JsonConvert.DeserializeObject(data["data"]["path"].ToString());

                string sourcePath = data["data"]["source_path"].ToString();

                // A missing destination gets a 101 reply and ends the handler early, before the
                // request is logged at the end.
                if (!Directory.Exists(sourcePath))
                {
                    retJson["data"]["data"]["message"] = "文件目录不存在";
                    retJson["data"]["data"]["file_path"] = sourcePath;
                    retJson["data"]["data"]["code"] = 101;
                    GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
                    return;
                }


                foreach (var item in jsonArray)
                {


                    string filePath = item.ToString();

                    if (filePath.StartsWith("<"))
                    {
                        filePath = RouteHelper.ReplaceTags(filePath);
                    }

                    // Files keep their name inside the destination folder; File.Move throws if
                    // that name already exists there, and the catch then stops the remaining
                    // items.
                    if (System.IO.File.Exists(filePath))
                    {
                        var saveFileName = sourcePath + "\\" + System.IO.Path.GetFileName(filePath);

                        System.IO.File.Move(filePath, saveFileName);


                        retJson["data"]["data"]["message"] = "文件移动成功";
                        retJson["data"]["data"]["code"] = 100;
                        retJson["data"]["data"]["file_path"] = filePath;
                        GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

                    }
                    else if (Directory.Exists(filePath))
                    {

                        // Folders are copied first and the original deleted only afterwards, so a
                        // failed copy throws before anything is deleted.
                        var saveFileName = sourcePath + "\\" + System.IO.Path.GetFileName(filePath);

                        DirFileHelper.CopyFolder(filePath, saveFileName);
                        DirFileHelper.DeleteDirectory(filePath);

                        retJson["data"]["data"]["message"] = "文件移动成功";
                        retJson["data"]["data"]["file_path"] = filePath;
                        retJson["data"]["data"]["code"] = 100;
                        GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

                    }
                    else
                    {
                        // A path that is neither a file nor a folder gets a 101 reply, and the
                        // loop continues.
                        retJson["data"]["data"]["message"] = "文件不存在";
                        retJson["data"]["data"]["file_path"] = filePath;
                        retJson["data"]["data"]["code"] = 101;
                        GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
                    }
                }


            }
            catch (Exception e)
            {
                retJson["data"]["data"]["message"] = e.Message;
                retJson["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");

            }



            // Logs the request after every path except the early return for a missing destination.
            Console.WriteLine(data);


        }


        /// <summary>
        /// v3/app/file/createfile
        /// </summary>
        /// <param name="data"></param>
        public void Createfile(Newtonsoft.Json.Linq.JToken data)
        {
            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();

            string path = data["data"]["path"].ToString();
            string directoryName = data["data"]["directory_name"].ToString();


            if (path.StartsWith("<"))
            {
                path = RouteHelper.ReplaceTags(path);
            }


            retJson["type"] = "pc/push/app";
            retJson["version"] = "v3";
            retJson["data"]["type"] = "app/file/createfile";
            retJson["data"]["data"] = new JObject();


            //拼接目录
            string realDirectory = path + "//" + directoryName;

            //判断文件夹是否存在

            try
            {
                // An existing folder is reported as an error with code 102 rather than as success.
                if (!Directory.Exists(realDirectory))
                {
                    DirFileHelper.CreateDirectory(realDirectory);

                    retJson["data"]["data"]["message"] = "文件夹创建成功";
                    retJson["data"]["data"]["code"] = 100;
                }
                else
                {

                    throw new Exception("文件夹已经存在");
                }


                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
            }
            catch (Exception e)
            {
                retJson["data"]["data"]["message"] = e.Message;
                retJson["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");
            }



        }




        /// <summary>
        /// v3/app/file/share_save_download
        /// </summary>
        /// <param name="data"></param>
        public void Share_Save_Download(Newtonsoft.Json.Linq.JToken data)
        {


            // Here the request's data value is itself the array of items; an empty array returns
            // without any reply or server call.
            var fileArray = data["data"];
            if (fileArray.Count() <= 0)
            {
                return;
            }

            // Declared outside the loop so the catch can report the item that was being
            // downloaded.
            string fileId = string.Empty;

            Dictionary<string, string> taskUpdatePostData = null;


            foreach (var item in fileArray)
            {

                string fileKey = item["file_key"].ToString();
                string fileUrl = item["file_url"].ToString();
                fileId = item["file_save_download_id"].ToString();
                string fileName = item["file_name"].ToString();
                string localFileName = LocalFileName(fileName);
                // Every item goes to a fixed folder on the current user's desktop, created on
                // first use.
                string toPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\HiPC下载";

                string saveFile = string.Empty;

                if (!Directory.Exists(toPath)) //如果不存在就创建文件夹
                {
                    Directory.CreateDirectory(toPath);
                }

                //如果已经存在了，就要重命名为新文件
                if (System.IO.File.Exists(toPath + "\\HiPC下载_" + localFileName))
                {
                    //获取原来的文件名
                    var name = Path.GetFileNameWithoutExtension(localFileName);


                    //获取文件扩展名
                    var extensionName = Path.GetExtension(localFileName);


                    //生成新文件
                    saveFile = toPath + "\\HiPC下载_" + name + "_" + new Random().Next(10000, 99999).ToString() + extensionName;

                }
                else
                {
                    //优化文件名
                    saveFile = toPath + "\\HiPC下载_" + localFileName;

                }



                //如果下载失败执行错误记录

                try
                {
                    // Registers a save-type task for the item's own user_id; a non-100 answer
                    // skips the download with no failure record.
                    var response = HttpAPI.Post("/pc/downloadfiletask/add",
                        "download_type=save&file_id=" + fileId + "&user_id=" + item["user_id"].ToString());
                    if ((int)response["code"] == 100)
                    {

                        //下载文件
                        using (WebClient Client = new WebClient())
                        {

                            DateTime startTime = DateTime.Now;

                            // Throttled like the DownloaderX callback: a pc/file/download_progress
                            // notice goes out only when 3 whole seconds have passed since the
                            // start or the last notice, and the timer then restarts.
                            Client.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs e) =>
                            {


                                TimeSpan elapsed = DateTime.Now - startTime;
                                if ((int)elapsed.TotalSeconds >= 3)
                                {
                                    Newtonsoft.Json.Linq.JObject content = new Newtonsoft.Json.Linq.JObject();
                                    content["file_url"] = fileUrl;
                                    content["file_name"] = fileName;
                                    content["uploaded_bytes"] = e.BytesReceived;
                                    content["total_bytes"] = e.TotalBytesToReceive;
                                    Newtonsoft.Json.Linq.JObject ctxJson = new Newtonsoft.Json.Linq.JObject();
                                    // Here the task id field carries the file_save_download_id,
                                    // not an id returned by the task registration.
                                    ctxJson["download_file_task_id"] = fileId;
                                    ctxJson["content"] = content;
                                    ctxJson["code"] = 100;
                                    ctxJson["message"] = "文件下载进度";
                                    GlobalPackage.Websocket.V3Ansy("pc/file/download_progress", ctxJson, "-1");


                                    startTime = DateTime.Now;
                                }



                            };

                            // Each segment of the key is escaped on its own, so "/dir/a b.txt"
                            // becomes "dir/a%20b.txt" and the "/" separators are kept.
                            string encodedKey = string.Join("/", fileKey.TrimStart('/').Split('/').Select(Uri.EscapeDataString));

                            Console.WriteLine(encodedKey);

                            // Wait blocks until the file is written, so items download one after
                            // another; a failed download throws and is caught below for this item
                            // only.
                            Client.DownloadFileTaskAsync(new Uri(fileUrl + "/" + encodedKey), saveFile).Wait();
                        }



                        //记录到下载
                        taskUpdatePostData = new Dictionary<string, string>
                {
                    {"file_save_download_id",fileId },

                };
                        // Reached only after a finished download; the success record carries only
                        // the item id.
                        HttpAPI.Post("/pc/filesavedownload/update", taskUpdatePostData);

                    }
                }
                catch (Exception e)
                {
                    // Failures are recorded with the exception message, and the loop then goes on
                    // with the next item.
                    var taskUpdatePostDataFailed = new Dictionary<string, string>
                {
                    {"file_save_download_id",fileId },
                    {"failed_content", e.Message }
                };

                    Console.WriteLine(e);

                    HttpAPI.Post("/pc/filesavedownload/failed", taskUpdatePostDataFailed);


                }




            }





        }


        /// <summary>
        /// v3/app/file/send_file_to_computer
        /// </summary>
        /// <param name="data"></param>
        public void Send_File_To_Computer(Newtonsoft.Json.Linq.JToken data)
        {

            Newtonsoft.Json.Linq.JObject retJson = new Newtonsoft.Json.Linq.JObject();
            retJson["data"] = new JObject();

            try
            {


                // Kept as JTokens and turned into strings only when the key and server parameters
                // are built.
                var userID = data["data"]["user_id"];
                var TargetComputerId = data["data"]["target_computer_id"];
                var platform = data["data"]["platform"];
                var files = data["data"]["files"].ToArray();

                foreach (var item in files)
                {
                    // No "<" tag resolution is applied, so the path must be a real local path.
                    string filePath = item["file_path"].ToString();



                    // A missing file gets a 101 reply, and the loop continues with the next file.
                    if (!System.IO.File.Exists(filePath))
                    {

                        Console.WriteLine("文件不存在");

                        retJson["type"] = "pc/push/app";
                        retJson["version"] = "v3";
                        retJson["data"]["type"] = "app/file/send_file_to_computer";
                        retJson["data"]["data"] = new JObject();

                        retJson["data"]["data"]["message"] = "文件不存在";
                        retJson["data"]["data"]["file_path"] = filePath;
                        retJson["data"]["data"]["code"] = 101;
                        GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");


                    }
                    else
                    {

                        FileInfo fileInfo = new FileInfo(filePath);

                        Console.WriteLine("开始上传到存储桶");
                        //计算MD5
                        string md5 = FileOperateHelper.GetMD5HashFromFile(filePath);

                        //获取保存文件名
                        string saveFile = string.Format("send/pc/{0}/{1}/{2}",
                            userID, DateTime.Now.ToString("yyyyMMdd"), (md5 + "_" + fileInfo.Name));


                        // Credentials are fetched again for each file. A 5001 code is forwarded
                        // twice, as in Preview, and any non-100 code skips only this file.
                        var getAuthorization = HttpAPI.Get("/pc/qcloudcossts/pc", 0);

                        if ((int)getAuthorization["code"] == 5001) C.ToApp("pc/systemio/pust", 5001, getAuthorization["data"], getAuthorization["message"].ToString());
                        if ((int)getAuthorization["code"] != 100)
                        {
                            C.ToApp("pc/systemio/pust", (int)getAuthorization["code"], null, getAuthorization["message"].ToString());
                            continue;
                        }


                        if (QCloud.Upload(getAuthorization, saveFile, filePath))
                        {

                            // context here holds the whole serialized credential response, while
                            // Sharefile stores only its "data" part.
                            Dictionary<string, string> saveParameter = new Dictionary<string, string>
                            {
                                {"file_key",saveFile },
                                {"file_name",fileInfo.Name },
                                {"context",JsonConvert.SerializeObject(getAuthorization) },
                                {"filesize",fileInfo.Length.ToString()},
                                {"user_id",userID.ToString()},
                                {"file_md5",md5},
                                {"target_computer_id",TargetComputerId.ToString()}
                            };

                            var saveRun = HttpAPI.Post("/pc/filesavedownload/add_by_send_computer_file", saveParameter);

                            Console.WriteLine(saveRun);
                            // A non-100 answer is only printed, so the app gets no reply for that
                            // file.
                            if ((int)saveRun["code"] == 100)
                            {

                                Console.WriteLine("添加成功");

                                retJson["type"] = "pc/push/app";
                                retJson["version"] = "v3";
                                retJson["data"]["type"] = "app/file/send_file_to_computer";
                                retJson["data"]["data"] = new JObject();

                                retJson["data"]["data"]["message"] = "发送成功";
                                retJson["data"]["data"]["code"] = 100;
                                retJson["data"]["data"]["file_path"] = filePath;
                                // file_info holds the FileInfo serialized by Json.NET as a JSON
                                // string, not as a nested object.
                                retJson["data"]["data"]["file_info"] = JsonConvert.SerializeObject(fileInfo);
                                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");


                            }
                        }
                        else
                        {

                            retJson["type"] = "pc/push/app";
                            retJson["version"] = "v3";
                            retJson["data"]["type"] = "app/file/send_file_to_computer";
                            retJson["data"]["data"] = new JObject();

                            retJson["data"]["data"]["message"] = "发送失败";
                            retJson["data"]["data"]["code"] = 101;
                            retJson["data"]["data"]["file_path"] = filePath;
                            retJson["data"]["data"]["file_info"] = JsonConvert.SerializeObject(fileInfo);
                            GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");


                            //记录到服务器
                            SendToServer(fileInfo, "发送失败", "send_file");
                        }
                    }

                }



            }
            catch (Exception e)
            {
                // An exception stops the remaining files; one 102 reply with the exception message
                // is sent.
                Console.WriteLine("转存文件到其他电脑发生错误, " + e.Message);
                retJson["type"] = "pc/push/app";
                retJson["version"] = "v3";
                retJson["data"]["type"] = "app/file/send_file_to_computer";
                retJson["data"]["data"] = new JObject();

                retJson["data"]["data"]["message"] = e.Message;
                retJson["data"]["data"]["code"] = 102;
                GlobalPackage.Websocket.V3Ansy("pc/push/app", retJson, "-1");


            }

        }


        /// <summary>
        /// Keeps only the part after the last '\\' or '/': "x/y\\z.txt" gives "z.txt", a bare name
        /// is unchanged, and null gives null.
        /// </summary>
        private static string LocalFileName(string name)
        {
            if (name == null) return null;
            int index = name.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            return index < 0 ? name : name.Substring(index + 1);
        }

        /// <summary>
        /// Posts a failure log entry for a local file with the fixed error_code "10001", the given
        /// message and the scene under the key "sence".
        /// </summary>
        void SendToServer(FileInfo fileInfo, string msg, string scene)
        {


            Dictionary<string, string> addPostData = new Dictionary<string, string>
                                {
                                    {"user_id",GlobalData.USERID.ToString() },
                                   {"file_name",fileInfo.Name},
                                   {"file_size",fileInfo.Length.ToString()},
                                   {"file_path",fileInfo.FullName},
                                   {"error_code","10001"},
                                   {"error_message",msg},
                                   {"sence",scene}
                                };

            HttpAPI.Post("/pc/fileuploadfailedlog/add", addPostData);
        }

        /// <summary>
        /// Last percentage reported by UploadProgress; it is static, so all instances and
        /// concurrent uploads share one value.
        /// </summary>
        static double UploadProgressScale = 0;
        public void UploadProgress(string filename, long uploadedBytes, long totalBytes)
        {
            // A zero-byte report resets the threshold and sends nothing, so each upload is
            // expected to start with a report at 0.
            if (uploadedBytes == 0)
            {
                UploadProgressScale = 0;
                return;
            }


            double percent = (100.0 * uploadedBytes / totalBytes);

            // Reports only after a rise of at least 15 points, or at completion. Example: last
            // report 20 %, now 30 % is skipped and 36 % is sent; 100 % is always sent.
            if (percent - UploadProgressScale < 15 && uploadedBytes != totalBytes) return;


            UploadProgressScale = percent;
            // The half-second pause blocks whichever thread called this progress callback before
            // the push is built.
            Thread.Sleep(500);
            JObject JsonObject = new JObject();
            JsonObject["type"] = "pc/push/app";
            JsonObject["data"] = new JObject();
            JsonObject["data"]["message"] = "文件分享下载进度";
            JsonObject["data"]["code"] = 100;
            JsonObject["version"] = "v3";
            JsonObject["data"]["type"] = "app/file/share_file_progress";
            JsonObject["data"]["data"] = new JObject();
            JsonObject["data"]["data"]["file_name"] = filename;
            JsonObject["data"]["data"]["uploaded_bytes"] = uploadedBytes;
            JsonObject["data"]["data"]["total_bytes"] = totalBytes;
            GlobalPackage.Websocket.V3Ansy("pc/push/app", JsonObject, "-1");

        }

        static double DownloadProgressScale = 0;
        /// <summary>
        /// Same throttle as UploadProgress with a 5-point step and its own static threshold; it
        /// pushes the same upload_file_progress shape as the DownloaderX progress callback.
        /// </summary>
        public void DownloadProgress(string url, string id, string name, long uploadedBytes, long totalBytes)
        {
            if (uploadedBytes == 0)
            {
                DownloadProgressScale = 0;
                return;
            }

            double percent = (100.0 * uploadedBytes / totalBytes);

            // Example: last report 40 %, now 44 % is skipped and 45 % is sent; a report where
            // uploaded equals total is always sent.
            if (percent - DownloadProgressScale < 5 && uploadedBytes != totalBytes) return;
            DownloadProgressScale = percent;



            Thread.Sleep(500);
            JObject JsonObject = new JObject();
            JsonObject["type"] = "pc/push/app";
            JsonObject["data"] = new JObject();
            JsonObject["data"]["message"] = "文件下载进度";
            JsonObject["data"]["code"] = 100;
            JsonObject["version"] = "v3";
            JsonObject["data"]["type"] = "app/file/upload_file_progress";
            JsonObject["data"]["data"] = new JObject();
            JsonObject["data"]["data"]["file_url"] = url;
            JsonObject["data"]["data"]["file_id"] = id;
            JsonObject["data"]["data"]["file_name"] = name;
            JsonObject["data"]["data"]["state"] = "uploading";
            JsonObject["data"]["data"]["uploaded_bytes"] = uploadedBytes;
            JsonObject["data"]["data"]["total_bytes"] = totalBytes;

            GlobalPackage.Websocket.V3Ansy("pc/push/app", JsonObject, "-1");
        }
    }


}
