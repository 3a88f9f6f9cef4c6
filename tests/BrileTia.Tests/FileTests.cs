/*
 * Drives the client's file commands end to end. Each test sends a v3/app/file command through the
 * fixture's Backend, then polls the fixture's Printed log for the pc/push/app answer and checks
 * the disk or the Storage folder for the effect. The temporary folder is created before every test
 * and removed after it, so each test starts empty under the same path. Tests write that unique
 * folder path into file contents, which keeps content hashes and stored names apart between runs.
 * Backend.Refused is shared between tests, so the one test that sets it resets it in a finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using BrileTia.Config;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;
using Xunit;
using static BrileTia.Tests.ClientFixture;

namespace BrileTia.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, which these tests need because they
    /// share Backend.Refused and count matches in the same Printed log.
    /// </summary>
    [Collection("client")]
    public class FileTests : IDisposable
    {
        /// <summary>
        /// Static, so every test in the class gets the same path; the GUID keeps separate runs from
        /// colliding on it.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "brilea-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test.
        /// </summary>
        public FileTests()
        {
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Runs after each test; the recursive delete also removes whatever the commands created,
        /// moved or downloaded inside Folder.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void FolderCommandsChangeTheDiskAndAnswer()
        {
            // The first createfile makes the folder and answers code 100; the same request again
            // finds it present and answers 102.
            Command("createfile", new JObject { ["path"] = Folder, ["directory_name"] = "made" });
            Assert.True(Answered("app/file/createfile", "文件夹创建成功", 100));
            Assert.True(Directory.Exists(Path.Combine(Folder, "made")));
            Command("createfile", new JObject { ["path"] = Folder, ["directory_name"] = "made" });
            Assert.True(Answered("app/file/createfile", "文件夹已经存在", 102));

            Command("movefile", new JObject { ["source_path"] = Path.Combine(Folder, "made"), ["new_path"] = Path.Combine(Folder, "moved") });
            Assert.True(Answered("app/file/movefile", "文件重命名成功", 100));
            Assert.True(Directory.Exists(Path.Combine(Folder, "moved")));

            string file = Path.Combine(Folder, "a.txt");
            File.WriteAllText(file, "a");
            Directory.CreateDirectory(Path.Combine(Folder, "sub"));
            // removefile takes path as a JSON array string of sources and source_path as the
            // destination folder: the file and the sub folder are moved into moved, while the
            // third entry does not exist.
            Command("removefile", new JObject { ["path"] = new JArray(file, Path.Combine(Folder, "sub"), Path.Combine(Folder, "none")).ToString(), ["source_path"] = Path.Combine(Folder, "moved") });
            // The missing entry alone is answered with 101, while each of the two moved entries
            // gets its own success answer carrying the Folder path, hence the count of two.
            Assert.True(Answered("app/file/removefile", "文件不存在", 101));
            Assert.Equal(2, Printed.Count("\"app/file/removefile\"", "文件移动成功", Folder));
            Assert.True(File.Exists(Path.Combine(Folder, "moved", "a.txt")) && Directory.Exists(Path.Combine(Folder, "moved", "sub")));
            Assert.False(Directory.Exists(Path.Combine(Folder, "sub")));
            // An empty source list with a destination that does not exist is refused on the
            // destination, code 101.
            Command("removefile", new JObject { ["path"] = "[]", ["source_path"] = Path.Combine(Folder, "nowhere") });
            Assert.True(Answered("app/file/removefile", "文件目录不存在", 101));

            // delfile removes moved together with the a.txt and sub it now holds; an empty list is
            // refused with 102.
            Command("delfile", new JObject { ["path"] = new JArray(Path.Combine(Folder, "moved")).ToString() });
            Assert.True(Answered("app/file/delfile", "文件删除完成", 100));
            Assert.False(Directory.Exists(Path.Combine(Folder, "moved")));
            Command("delfile", new JObject { ["path"] = "[]" });
            Assert.True(Answered("app/file/delfile", "文件不能为空", 102));
        }

        [Fact]
        public void UploadsReachTheCloudStorage()
        {
            string file = Path.Combine(Folder, "shared.txt");
            // The content includes the unique Folder path, so the MD5 and the names built from it
            // differ from files left by earlier runs; Assert.Single depends on that.
            File.WriteAllText(file, "shared " + Folder);
            string md5 = FileOperateHelper.GetMD5HashFromFile(file);

            // preview stores the file under Storage/preview as user_id, MD5 and file name joined
            // by underscores, here 9_<md5>_shared.txt.
            Command("preview", new JObject { ["path"] = file, ["platform"] = "android", ["user_id"] = "9" });
            Assert.True(Answered("app/file/preview", "文件预览上传成功", 100));
            Assert.Single(Directory.GetFiles(Path.Combine(Storage, "preview"), "9_" + md5 + "_shared.txt", SearchOption.AllDirectories));
            Command("preview", new JObject { ["path"] = file + ".none", ["platform"] = "android", ["user_id"] = "9" });
            Assert.True(Answered("app/file/preview", "文件预览失败,文件路径不存在", 101));

            // share_file stores a name made of the base name, an underscore and a suffix, matched
            // as shared_*.txt.
            Command("share_file", new JObject { ["file"] = file, ["platform"] = "android", ["user_id"] = "9" });
            Assert.True(Answered("app/file/share_file", "文件分享成功", 100));
            Assert.Single(Directory.GetFiles(Path.Combine(Storage, "share"), "shared_*.txt", SearchOption.AllDirectories));
            Command("share_file", new JObject { ["file"] = file + ".none", ["platform"] = "android", ["user_id"] = "9" });
            Assert.True(Answered("app/file/share_file", "分享的文件不存在", 102));

            // One request carries a present and a missing file; each gets its own answer, 100 and
            // 101, and only the present one lands in Storage/send as <md5>_shared.txt.
            Command("send_file_to_computer", new JObject { ["user_id"] = "9", ["target_computer_id"] = "6", ["platform"] = "android", ["files"] = new JArray(new JObject { ["file_path"] = file }, new JObject { ["file_path"] = file + ".none" }) });
            Assert.True(Answered("app/file/send_file_to_computer", "发送成功", 100));
            Assert.True(Answered("app/file/send_file_to_computer", "文件不存在", 101));
            Assert.Single(Directory.GetFiles(Path.Combine(Storage, "send"), md5 + "_shared.txt", SearchOption.AllDirectories));
        }

        [Fact]
        public void RefusedCallsAnswerTheAppOnce()
        {
            string file = Path.Combine(Folder, "refused.txt");
            File.WriteAllText(file, "refused " + Folder);
            string token = "/pc/qcloudcossts/pc";
            // The assertions below show that naming a request path here makes the backend refuse
            // it, and that the client reports that as "<path> refused".
            Backend.Refused = token;
            try
            {
                Command("preview", new JObject { ["path"] = file, ["platform"] = "android", ["user_id"] = "9" });
                // preview reports the refused token call as a pc/systemio/pust message with code
                // 101; send_file_to_computer does the same, so the count goes from 1 to 2.
                Assert.True(Wait(() => Printed.Count("\"pc/systemio/pust\"", "\"code\":101", token + " refused") == 1));
                Command("send_file_to_computer", new JObject { ["user_id"] = "9", ["target_computer_id"] = "6", ["platform"] = "android", ["files"] = new JArray(new JObject { ["file_path"] = file }) });
                Assert.True(Wait(() => Printed.Count("\"pc/systemio/pust\"", "\"code\":101", token + " refused") == 2));
                Command("share_file", new JObject { ["file"] = file, ["platform"] = "android", ["user_id"] = "9" });
                // share_file instead answers on its own app type with code 102 and the refusal
                // text.
                Assert.True(Answered("app/file/share_file", token + " refused", 102));
                // Refusing only shareadd shows share_file gets past the token call and fails at
                // the later request.
                Backend.Refused = "/pc/cloudfile/shareadd";
                Command("share_file", new JObject { ["file"] = file, ["platform"] = "android", ["user_id"] = "9" });
                Assert.True(Answered("app/file/share_file", "/pc/cloudfile/shareadd refused", 102));
            }
            finally
            {
                // Reset in finally so a failed assertion does not leave later tests in the
                // collection with a refusing backend.
                Backend.Refused = null;
            }
            // Without a token there is nothing to upload with, so no failed upload is answered after the refusal.
            Assert.False(Wait(() => Printed.Count("文件预览上传失败", file) + Printed.Count("发送失败", file) > 0, 3));
        }

        [Fact]
        public void DownloadPausesResumesCancelsAndSaves()
        {
            // 3 << 20 is 3,145,728 bytes, big enough for the first Wait to see a partial file
            // before the download ends; seed 7 makes the content repeatable.
            byte[] bytes = new byte[3 << 20];
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(Storage, "big.bin"), bytes);
            // upload_file saves into the file_path folder, prefixing the file name as shown.
            string saved = Path.Combine(Folder, "HiPC上传_big.bin");
            Command("upload_file", Upload("41", "big.bin"));
            Assert.True(Wait(() => File.Exists(saved) && new FileInfo(saved).Length > 0, 10));
            Command("upload_file_pause", new JObject { ["file_id"] = "41" });
            Assert.True(Answered("app/file/upload_file_pause", "文件下载暂停成功", 100));
            long paused = new FileInfo(saved).Length;
            // After 1.5 seconds the length must not have grown, and it must be short of the full
            // size, so the pause caught the download midway.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(paused, new FileInfo(saved).Length);
            Assert.True(paused < bytes.Length);
            Command("upload_file_restart", new JObject { ["file_id"] = "41" });
            Assert.True(Answered("app/file/upload_file_restart", "文件恢复下载成功", 100));
            // The quote after upload_file keeps this from matching the _pause, _restart or
            // _progress answers.
            Assert.True(Answered("app/file/upload_file\"", "文件下载完成", 100));
            Assert.Equal(bytes, File.ReadAllBytes(saved));
            // Exactly one ranged GET starting at the paused length shows the resume continues from
            // the bytes on disk; if paused were 1048576 the line would read bytes=1048576-.
            Assert.Equal(1, Printed.Count("GET /cos/big.bin bytes=" + paused + "-"));
            Assert.True(Printed.Count("\"app/file/upload_file_progress\"", "\"file_id\":\"41\"") > 0);

            Command("upload_file", Upload("42", "big.bin"));
            // 42 is cancelled right after it starts and is answered 100; 43 was never started, so
            // its cancel is answered 102.
            Command("upload_file_cancel", new JObject { ["file_id"] = "42" });
            Assert.True(Answered("app/file/upload_file_cancel", "文件下载取消成功", 100));
            Command("upload_file_cancel", new JObject { ["file_id"] = "43" });
            Assert.True(Answered("app/file/upload_file_cancel", "文件下载任务不存在", 102));

            string desktop = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "HiPC下载");
            var item = new JObject { ["file_key"] = "big.bin", ["file_url"] = GlobalConfig.CloudURL, ["file_save_download_id"] = "44", ["file_name"] = "brilea-" + Path.GetFileName(Folder) + ".bin", ["user_id"] = "9" };
            // The same item sent twice gives two update posts and two desktop copies, so the
            // second save does not overwrite the first; both must equal the source bytes, and they
            // are deleted because the desktop lies outside Folder.
            Command("share_save_download", new JArray(item));
            Command("share_save_download", new JArray(item));
            Assert.True(Wait(() => Printed.Count("POST /pc/filesavedownload/update file_save_download_id=44") == 2));
            var copies = Directory.GetFiles(desktop, "HiPC下载_brilea-" + Path.GetFileName(Folder) + "*");
            Assert.Equal(2, copies.Length);
            Assert.All(copies, copy => Assert.Equal(bytes, File.ReadAllBytes(copy)));
            Array.ForEach(copies, File.Delete);

            // A key names its folders with "/" and may hold spaces: each part is escaped for the URL path.
            Directory.CreateDirectory(Path.Combine(Storage, "saved"));
            // Folder as content lets the saved copy be checked against a value unique to this run.
            File.WriteAllText(Path.Combine(Storage, "saved", "a b.txt"), Folder);
            string spaced = "spaced-" + Path.GetFileName(Folder) + ".txt";
            Command("share_save_download", new JArray(new JObject { ["file_key"] = "saved/a b.txt", ["file_url"] = GlobalConfig.CloudURL, ["file_save_download_id"] = "45", ["file_name"] = spaced, ["user_id"] = "9" }));
            Assert.True(Wait(() => Printed.Count("POST /pc/filesavedownload/", "file_save_download_id=45") == 1));
            Assert.Equal(Folder, File.ReadAllText(Path.Combine(desktop, "HiPC下载_" + spaced)));
            File.Delete(Path.Combine(desktop, "HiPC下载_" + spaced));
        }

        /// <summary>
        /// Builds a one-file upload_file payload: file_path is the local folder the download is
        /// saved into, and url points at name under GlobalConfig.CloudURL.
        /// </summary>
        private static JObject Upload(string id, string name)
        {
            return new JObject
            {
                ["computer_id"] = "5", ["user_id"] = "9", ["platform"] = "android",
                ["files"] = new JArray(new JObject { ["id"] = id, ["file_path"] = Folder, ["file_name"] = name, ["url"] = GlobalConfig.CloudURL + "/" + name })
            };
        }

        private static void Command(string name, JToken data)
        {
            // Formatting.None keeps the JSON on one line, wrapped with its full v3/app/file/ type.
            Backend.Send(new JObject { ["type"] = "v3/app/file/" + name, ["data"] = data }.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// Whether the client answered the app with this type, message and code, in a pc/push/app message.
        /// </summary>
        private static bool Answered(string type, string message, int code)
        {
            // The quote put before type means it must start a quoted value, so a shorter type
            // cannot match inside a longer one; the Wait limit of 20 is higher than any other wait
            // in this file.
            return Wait(() => Printed.Count("ws> {\"type\":\"pc/push/app\"", "\"" + type, "\"message\":\"" + message + "\"", "\"code\":" + code) > 0, 20);
        }
    }
}
