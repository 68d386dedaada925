using System.Net;

namespace Services.Util
{
    /// <summary>
    /// 请求结果
    /// </summary>
    public class HttpResult
    {
        /// <summary>
        /// Stays 0 when no server answered at all.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        public string Html { get; set; }
    }
}
