using System.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Services.Util;
using Xunit;

namespace Services.Tests
{
    [Collection("server")]
    public class DataServiceTests
    {
        readonly ToolServerFixture server;

        public DataServiceTests(ToolServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Reduces rows to their F_ID strings so pages compare as plain sequences.
        /// </summary>
        static List<string> Ids(PagerTable table)
        {
            return table.DataSource.Rows.Cast<DataRow>().Select(row => row["F_ID"].ToString()).ToList();
        }

        [Fact]
        public void CategoriesCarryTheirToolCounts()
        {
            DataTable table = DataService.Instance.GetTypeTable();

            Assert.Equal(new[] { "1:系统工具:2", "2:办公工具:1" },
                table.Rows.Cast<DataRow>().Select(row => row["F_ID"] + ":" + row["F_Name"] + ":" + row["F_Count"]));
        }

        [Fact]
        public void ListIsFilteredOrderedAndPagedWithItsTotal()
        {
            PagerTable first = DataService.Instance.GetFilterList("", "F_Order", "", 0, 2);
            // The fourth argument is a row offset. With three rows ordered by F_Order, offset 0
            // and size 2 give ids 1 and 2, and offset 2 gives only 3. TotalCount is 3 on both
            // pages.
            PagerTable second = DataService.Instance.GetFilterList("", "F_Order", "", 2, 2);
            Assert.Equal(3, first.TotalCount);
            Assert.Equal(new[] { "1", "2" }, Ids(first));
            Assert.Equal(new[] { "3" }, Ids(second));

            Assert.Equal(new[] { "2", "3", "1" }, Ids(DataService.Instance.GetFilterList("", "F_LoadCount", "", 0, 10)));

            // An empty first argument means every category; "1" narrows the list to the two tools
            // counted for category 1 above.
            PagerTable type = DataService.Instance.GetFilterList("1", "F_Order", "", 0, 10);
            Assert.Equal(2, type.TotalCount);
            PagerTable filter = DataService.Instance.GetFilterList("", "F_Order", "记事", 0, 10);
            Assert.Equal(new[] { "3" }, Ids(filter));
            Assert.Equal("notes", filter.DataSource.Rows[0]["F_Path"]);
        }

        [Fact]
        public void ListWithoutMatchesIsAnEmptyPage()
        {
            PagerTable table = DataService.Instance.GetFilterList("", "F_Order", "nothing", 0, 10);

            Assert.Equal(0, table.TotalCount);
            Assert.Equal(0, table.DataSource.Rows.Count);

            // A search text with a hash, an ampersand and a plus reaches the server whole.
            PagerTable signs = DataService.Instance.GetFilterList("", "F_Order", "C# & C++", 0, 10);
            // Had the text been cut at the hash, the remaining C would match Clock 时钟 as the
            // prefix below does, so a total of zero shows the whole text arrived.
            Assert.Equal(0, signs.TotalCount);
            Assert.Equal(new[] { "2" }, Ids(DataService.Instance.GetFilterList("", "F_Order", "Clock 时", 0, 10)));
        }

        [Fact]
        public void RowIsFoundOrNull()
        {
            Assert.Equal("Clock 时钟", DataService.Instance.GetRow(2)["F_Name"]);
            // An id the server lacks is expected to give null rather than throw.
            Assert.Null(DataService.Instance.GetRow(99));
        }

        [Fact]
        public void LinkAddressesAreTakenByIndex()
        {
            Assert.Equal("http://www.example.org/", DataService.Instance.GetURL(1));
        }

        [Fact]
        public void StartIsCounted()
        {
            int starts = server.Store.Starts;

            List<string> errors = ToolServerFixture.Errors(() => DataService.Instance.RegeditUseSoft());

            Assert.Empty(errors);
            // The server's ToolStore counts each start it receives, so exactly one more shows a
            // single request was sent.
            Assert.Equal(starts + 1, server.Store.Starts);
        }

        [Fact]
        public async Task ErrorReplyReachesTheErrorEvent()
        {
            // Port 0 lets the system pick a free port; after StartAsync, Urls gives the bound
            // address used as the proxy below.
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new[] { "--urls", "http://127.0.0.1:0" });
            builder.Logging.ClearProviders();
            WebApplication failing = builder.Build();
            failing.Run(context =>
            {
                context.Response.StatusCode = 500;
                return context.Response.WriteAsync("维护中");
            });
            await failing.StartAsync();
            try
            {
                DataTable table = null;
                List<string> errors = ToolServerFixture.Errors(() =>
                    ToolServerFixture.WithProxy(failing.Urls.First(), () => table = DataService.Instance.GetTypeTable()));

                Assert.Null(table);
                // The message is the 获取分类 prefix followed by the reply body, and the table stays
                // null.
                Assert.Equal(new[] { "获取分类：维护中" }, errors);
            }
            finally
            {
                await failing.StopAsync();
            }
        }

        [Fact]
        public void NoServerReachesTheErrorEvent()
        {
            // Starting from x shows that GetURL itself returned the empty string when the
            // connection failed.
            string url = "x";
            List<string> errors = ToolServerFixture.Errors(() =>
                ToolServerFixture.WithProxy(ToolServerFixture.ClosedAddress(), () => url = DataService.Instance.GetURL(0)));

            Assert.Equal("", url);
            string error = Assert.Single(errors);
            Assert.StartsWith("获取地址：", error);
            Assert.True(error.Length > "获取地址：".Length);
        }
    }
}
