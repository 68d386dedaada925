using System;
using System.IO;
using System.Net;

namespace Services.Util
{
    public class HttpHelper
    {
        /// <summary>
        /// 发送请求
        /// </summary>
        public HttpResult GetHtml(HttpItem item)
        {
            HttpResult result = new HttpResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
                request.Method = item.Method;
                request.ContentType = item.ContentType;
                request.Timeout = item.Timeout;
                request.ReadWriteTimeout = item.ReadWriteTimeout;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Read(response, result);
                }
            }
            catch (WebException ex)
            {
                // An error reply keeps its status and body; no reply at all keeps only the message.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    using (response)
                    {
                        Read(response, result);
                    }
                }
                else
                {
                    result.Html = ex.Message;
                }
            }
            return result;
        }

        private void Read(HttpWebResponse response, HttpResult result)
        {
            result.StatusCode = response.StatusCode;
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                result.Html = reader.ReadToEnd();
            }
        }
    }
}
