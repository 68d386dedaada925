using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using Services;
using ToolServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Services.Tests
{
    /// <summary>
    /// Starts the stand-in tool server on a loopback port and points the proxy setting at it, so
    /// the services' fixed http://tool.example addresses reach it.
    /// </summary>
    public class ToolServerFixture : IDisposable
    {
        public WebApplication App { get; }
        public ToolStore Store { get; }

        [ModuleInitializer]
        internal static void RegisterEncodings()
        {
            // The Write methods declare GB2312, which .NET on Linux only has through this provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public ToolServerFixture()
        {
            App = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            App.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("no_proxy", null);
            Environment.SetEnvironmentVariable("http_proxy", App.Urls.First());
            Store = App.Services.GetRequiredService<ToolStore>();
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
        }

        /// <summary>The messages that reach DataService.HttpErrorDelgateEvent while action runs.</summary>
        public static List<string> Errors(Action action)
        {
            List<string> errors = new List<string>();
            HttpErrorDelgate handler = err => { lock (errors) errors.Add(err); };
            DataService.Instance.HttpErrorDelgateEvent += handler;
            try
            {
                action();
            }
            finally
            {
                DataService.Instance.HttpErrorDelgateEvent -= handler;
            }
            return errors;
        }

        /// <summary>Runs action with the proxy setting pointed at another address.</summary>
        public static void WithProxy(string address, Action action)
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(address);
            try
            {
                action();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        /// <summary>A loopback address where nothing listens.</summary>
        public static string ClosedAddress()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ToolServerFixture>
    {
    }
}
