// Stand-in for the tool server http://tool.example, which can't be had: it answers the
// client's WebService calls and file downloads from data.json and the Files/ folder.
// Start: dotnet run --project stubs/ToolServer -- --urls http://127.0.0.1:5080
namespace ToolServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(new ToolStore(AppContext.BaseDirectory));
            WebApplication app = builder.Build();
            ToolStore store = app.Services.GetRequiredService<ToolStore>();
            app.Run(store.Answer);
            return app;
        }
    }
}
