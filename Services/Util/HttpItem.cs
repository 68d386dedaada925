using System.Text;

namespace Services.Util
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class HttpItem
    {
        public HttpItem()
        {
            Method = "GET";
            ContentType = "text/html";
            PostEncoding = Encoding.UTF8;
            Timeout = 100000;
            ReadWriteTimeout = 30000;
        }

        public string URL { get; set; }

        public string Method { get; set; }

        public string ContentType { get; set; }

        public Encoding PostEncoding { get; set; }

        /// <summary>
        /// 毫秒
        /// </summary>
        public int Timeout { get; set; }

        public int ReadWriteTimeout { get; set; }
    }
}
