/*
 * Exercises the download-and-install path end to end. DownLoadService fetches a tool file from the
 * fixture server, SettingService installs or updates it into LocalService and SystemConfig.xml,
 * and LocalService opens it. Completion and errors arrive only through events. Each wait is
 * therefore an event wait with a timeout.
 */
using System.Data;
using System.Xml;
using Services.Model;
using Xunit;

namespace Services.Tests
{
    [Collection("server")]
    public class DownLoadTests
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Downloads path as the list items do; returns the local file and the last progress.</summary>
        static string DownLoad(string path, List<long[]> progress)
        {
            string filename = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            DownLoadService service = new DownLoadService();
            service.DownLoadingDelgateEvent += (max, value, timespan) => progress.Add(new[] { max, value });
            service.DownLoadCompleteDelgateEvent += file => { filename = file; done.Set(); };
            service.DownLoad(path);
            // Completion is signalled through the event. The wait returns false after ten seconds,
            // which fails the test instead of hanging it.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            return filename;
        }

        [Fact]
        public void ToolIsDownloadedInstalledOpenedAndUpdated()
        {
            DataRow row = DataService.Instance.GetRow(1);
            List<long[]> progress = new List<long[]>();
            string filename = DownLoad(row["F_Path"].ToString(), progress);
            long[] last = progress.Last();
            Assert.True(last[0] > 0);
            // Each progress report is max then value, so a last report whose value equals a
            // positive max means the whole file arrived.
            Assert.Equal(last[0], last[1]);

            SettingService.Instance.Setup(row, filename);
            ToolList tool = LocalService.Instance.GetModel(1);
            Assert.Equal("hello.sh", tool.F_EXENAME);
            Assert.Equal(1.2, tool.F_Version);
            Assert.True(File.Exists(Base + "Data/hello/hello.png"));

            string started = Base + "Data/hello/started.txt";
            File.Delete(started);
            LocalService.Instance.Open(1);
            // started.txt was deleted just before, so only this Open can create it; the check
            // polls every 100 ms for at most ten seconds.
            for (int i = 0; i < 100 && !File.Exists(started); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(started));

            // An older install is brought to the server's version and saved.
            tool.F_Version = 0.5;
            // Lowering the version and deleting the icon make Update's work visible, since both
            // must come back from the fresh download.
            File.Delete(Base + "Data/hello/hello.png");
            SettingService.Instance.Update(row, DownLoad("hello", new List<long[]>()), tool);
            Assert.Equal(1.2, tool.F_Version);
            Assert.True(File.Exists(Base + "Data/hello/hello.png"));
            XmlDocument doc = new XmlDocument();
            doc.Load(Base + "SystemConfig.xml");
            Assert.Equal("1.2", ((XmlElement)doc.SelectSingleNode("//model[@F_ID='1']")).GetAttribute("F_Version"));

            LocalService.Instance.Remove(1);
        }

        [Fact]
        public void MissingFileReachesTheErrorEvent()
        {
            string error = null;
            ManualResetEventSlim failed = new ManualResetEventSlim();
            HttpErrorDelgate handler = err => { error = err; failed.Set(); };
            DataService.Instance.HttpErrorDelgateEvent += handler;
            try
            {
                new DownLoadService().DownLoad("missing");
                Assert.True(failed.Wait(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Removed in finally so the handler does not stay attached to the shared
                // DataService instance after the test.
                DataService.Instance.HttpErrorDelgateEvent -= handler;
            }

            Assert.StartsWith("下载工具：", error);
        }
    }
}
