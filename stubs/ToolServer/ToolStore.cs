using System.IO.Compression;
using System.Text.Json;

namespace ToolServer
{
    /// <summary>
    /// The categories, tools and link addresses of data.json; every answer is computed from them.
    /// </summary>
    public class ToolStore
    {
        class Data
        {
            public List<Dictionary<string, string>> Types { get; set; }
            public List<Dictionary<string, string>> Tools { get; set; }
            public List<string> Urls { get; set; }
        }

        readonly string root;
        readonly Data data;
        int starts;

        public ToolStore(string root)
        {
            this.root = root;
            data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(root, "data.json")),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>Starts counted by StatisticsList.ashx.</summary>
        public int Starts => starts;

        public Task Answer(HttpContext context)
        {
            HttpRequest request = context.Request;
            string path = request.Path.Value ?? "";
            switch (path)
            {
                case "/WebService/Type.ashx":
                    return Table(context, "tablename", data.Types.Select(type => new Dictionary<string, string>
                    {
                        ["F_ID"] = type["F_ID"],
                        ["F_Name"] = type["F_Name"],
                        ["F_Count"] = data.Tools.Count(tool => tool["F_TypeID"] == type["F_ID"]).ToString(),
                    }));
                case "/WebService/List.ashx":
                    return List(context, request.Query["type"], request.Query["order"], request.Query["filter"],
                        int.Parse(request.Query["pageindex"]), int.Parse(request.Query["pagesize"]));
                case "/WebService/Row.ashx":
                    return Table(context, "tablename", data.Tools.Where(tool => tool["F_ID"] == request.Query["id"]));
                case "/WebService/StatisticsList.ashx":
                    return context.Response.WriteAsync(Interlocked.Increment(ref starts).ToString());
                case "/WebService/Url.ashx":
                    return context.Response.WriteAsync(string.Join("$", data.Urls));
            }
            if (path.StartsWith("/Files/"))
                return Send(context, path.Substring("/Files/".Length));
            context.Response.StatusCode = 404;
            return Task.CompletedTask;
        }

        /// <summary>
        /// pageindex is the number of rows to skip; the table is named tablename and the total.
        /// </summary>
        Task List(HttpContext context, string type, string order, string filter, int skip, int take)
        {
            IEnumerable<Dictionary<string, string>> tools = data.Tools.Where(tool =>
                (string.IsNullOrEmpty(type) || tool["F_TypeID"] == type) && tool["F_Name"].Contains(filter ?? ""));
            tools = order == "F_LoadCount"
                ? tools.OrderByDescending(tool => int.Parse(tool["F_LoadCount"]))
                : tools.OrderBy(tool => int.Parse(tool["F_Order"]));
            lock (data)
            {
                List<Dictionary<string, string>> rows = tools.ToList();
                return Table(context, "tablename" + rows.Count, rows.Skip(skip).Take(take));
            }
        }

        static Task Table(HttpContext context, string name, IEnumerable<Dictionary<string, string>> rows)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            return context.Response.WriteAsync(JsonSerializer.Serialize(
                new Dictionary<string, object> { [name] = rows.Select(row => new Dictionary<string, string>(row)).ToList() }));
        }

        /// <summary>
        /// An icon file as it is, or a tool's folder zipped, which counts one download.
        /// </summary>
        async Task Send(HttpContext context, string name)
        {
            string file = Path.Combine(root, "Files", name);
            byte[] body;
            if (File.Exists(file))
            {
                body = await File.ReadAllBytesAsync(file);
            }
            else if (Directory.Exists(file))
            {
                using MemoryStream zip = new MemoryStream();
                ZipFile.CreateFromDirectory(file, zip);
                body = zip.ToArray();
                lock (data)
                {
                    foreach (Dictionary<string, string> tool in data.Tools.Where(tool => tool["F_Path"] == name))
                        tool["F_LoadCount"] = (int.Parse(tool["F_LoadCount"]) + 1).ToString();
                }
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentLength = body.Length;
            await context.Response.Body.WriteAsync(body);
        }
    }
}
