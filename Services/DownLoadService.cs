using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Services
{
    /// <summary>
    /// 下载进度：总长度、已读长度、已用时间
    /// </summary>
    public delegate void DownLoadingDelgate(long max, long value, TimeSpan timespan);

    /// <summary>
    /// 下载完成：本地文件
    /// </summary>
    public delegate void DownLoadCompleteDelgate(string filename);

    /// <summary>
    /// Downloads on a background thread; the events are raised on that thread.
    /// </summary>
    public class DownLoadService
    {
        public event DownLoadingDelgate DownLoadingDelgateEvent;
        public event DownLoadCompleteDelgate DownLoadCompleteDelgateEvent;

        /// <summary>
        /// 下载文件
        /// </summary>
        public void DownLoad(string path)
        {
            Thread thread = new Thread(() => Run(path));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run(string path)
        {
            string url = "http://tool.example/Files/" + path;
            DateTime begin = DateTime.Now;
            try
            {
                string filename;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = new FileStream(filename = Path.GetTempFileName(), FileMode.Create))
                {
                    long max = response.ContentLength;
                    long value = 0;
                    byte[] buffer = new byte[4096];
                    int size;
                    while ((size = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, size);
                        value += size;
                        if (DownLoadingDelgateEvent != null)
                            DownLoadingDelgateEvent(max, value, DateTime.Now - begin);
                    }
                }
                if (DownLoadCompleteDelgateEvent != null)
                    DownLoadCompleteDelgateEvent(filename);
            }
            catch (Exception ex)
            {
                DataService.Instance.HttpError("下载工具：" + ex.Message);
            }
        }
    }
}
