/*
 * Fetches data from remote web handlers with HTTP GET and turns the replies into DataTable-based
 * results, reached through one shared DataService instance. Each request method builds its own
 * HttpItem, sends it with HttpHelper.GetHtml and accepts only status OK, converting JSON bodies
 * with JSONHelper. Any other status passes a labelled copy of the response body to HttpError,
 * which hands it to HttpErrorDelgateEvent subscribers, and the caller gets null, an empty string
 * or nothing back. Apart from the instance and its event subscribers, no state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Net;
using Services.Util;

namespace Services
{
    public class DataService
    {
        
        /// <summary>
        /// Created on first read of Instance and then reused, so event subscriptions made through
        /// Instance stay attached for every later call.
        /// </summary>
        private static DataService _Instance;
        public static DataService Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new DataService();
                return _Instance;
            }
        }
        public event HttpErrorDelgate HttpErrorDelgateEvent;
        /// <summary>
        /// Callers receive failures either through this event or as a null or empty return value,
        /// not as exceptions thrown by this class.
        /// </summary>
        public void HttpError(string err)
        {
            // With no subscribers the message is silently dropped.
            if (HttpErrorDelgateEvent != null)
                HttpErrorDelgateEvent(err);
      }
      
       /// <summary>
       /// 获取分类数据
       /// </summary>
        public DataTable GetTypeTable()
        {
            string url = "http://tool.example/WebService/Type.ashx";
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = "Get",
                ContentType = "text/html;charset=utf-8",
                PostEncoding = Encoding.UTF8,
            };
            HttpResult result = http.GetHtml(item);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // A null from the converter reaches the caller just like a failed request.
                return JSONHelper.JsonToDataTable(result.Html);
            }
            else
                HttpError("获取分类：" + result.Html);
            return null;
        }

       /// <summary>
       /// 获取列表
       /// </summary>
        public PagerTable GetFilterList(string temptype,string temporder,string tempfilter, int pageindex,int pagesize)
        {
            // Only the three text filters are URL-encoded; the integer paging values need no
            // escaping.
            string postdata = "type=" + WebUtility.UrlEncode(temptype) + "&order=" + WebUtility.UrlEncode(temporder) + "&filter=" + WebUtility.UrlEncode(tempfilter) + "&pageindex=" + pageindex + "&pagesize=" + pagesize;
            string url = "http://tool.example/WebService/List.ashx?" + postdata;
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = "Get",
                ContentType = "text/html;charset=utf-8",
                PostEncoding = Encoding.UTF8,
                Timeout=3000,
                ReadWriteTimeout=3000
            };
            HttpResult result = http.GetHtml(item);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The total row count travels in the table name rather than in the rows.
                DataTable ret = JSONHelper.JsonToDataTable(result.Html);
                if (ret != null)
                    return new PagerTable() { DataSource = ret, TotalCount = int.Parse(ret.TableName.Replace("tablename", "").Replace("\"", "")) };
                else
                    return new PagerTable() { DataSource = new DataTable(), TotalCount = 0 };
            }
            else
                HttpError("获取列表：" + result.Html);
            return null;
        }

       /// <summary>
       /// 获取记录
       /// </summary>
        public DataRow GetRow(int F_ID)
        {
            string postdata = "id=" + F_ID;
            string url = "http://tool.example/WebService/Row.ashx?" + postdata;
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = "Get",
                ContentType = "text/html;charset=utf-8",
                PostEncoding = Encoding.UTF8,
            };
            HttpResult result = http.GetHtml(item);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                DataTable ret = JSONHelper.JsonToDataTable(result.Html);
                // Only the first row is returned; an empty table and a failed request both give
                // null.
                if (ret != null&&ret.Rows.Count>0)
                    return ret.Rows[0];
                else
                    return null;
            }
            else
                HttpError("获取记录：" + result.Html);
            return null;
        }

       /// <summary>
       /// 软件启动统计量化
       /// </summary>
        public void RegeditUseSoft()
        {
            string url = "http://tool.example/WebService/StatisticsList.ashx";
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = "Get",
                ContentType = "text/html;charset=utf-8",
                PostEncoding = Encoding.UTF8,
            };
            HttpResult result = http.GetHtml(item);
            // The response body is ignored on success; only failures are reported.
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return;
            }
            else
                HttpError("启动平台：" + result.Html);
        }
        /// <summary>
        /// 接口地区
        /// </summary>
        public string GetURL(int index)
        {
            string url = "http://tool.example/WebService/Url.ashx";
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = "Get",
                ContentType = "text/html;charset=utf-8",
                PostEncoding = Encoding.UTF8,
            };
            HttpResult result = http.GetHtml(item);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The body is a '$'-separated list and index selects one part; for a body of
                // a$b$c, index 1 returns b. An index outside the list throws
                // IndexOutOfRangeException.
                return result.Html.Split('$')[index];
            }
            else
                HttpError("获取地址：" + result.Html);
            // An empty string signals failure to callers.
            return "";
        }
    }
}
