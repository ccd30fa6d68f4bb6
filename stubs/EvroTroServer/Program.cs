// Stand-in for the vendor's EvroTro API server: start-up (127.0.0.1, port from the command line), API-key check, XML errors.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.OData.ModelBuilder;

namespace EvroTroServer
{
    public class ServerHost : IAsyncDisposable
    {
        public const string Prefix = "V1/Api.svc";

        private ServerHost(WebApplication app, Store store, string baseUrl)
        {
            App = app;
            Store = store;
            BaseUrl = baseUrl;
        }

        public WebApplication App { get; }
        public Store Store { get; }
        // The API address the app is given, ending with '/': http://127.0.0.1:PORT/V1/Api.svc/
        public string BaseUrl { get; }

        public static async Task Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            await using (var host = await StartAsync(port))
            {
                Console.WriteLine("EvroTro server stand-in listening on " + host.BaseUrl + " (Ctrl+C stops it)");
                await host.App.WaitForShutdownAsync();
            }
        }

        // Starts the server on 127.0.0.1:port (0 = a free port) with a fresh store from seed.json.
        public static async Task<ServerHost> StartAsync(int port = 0)
        {
            var store = Store.Load();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.Services.AddSingleton(store);
            builder.Services.AddControllers().AddApplicationPart(typeof(ServerHost).Assembly).AddOData(options => options.EnableQueryFeatures().AddRouteComponents(Prefix, BuildModel()));

            var app = builder.Build();
            app.Use(WriteErrorsAsXml);
            app.Use((context, next) => CheckApiKey(context, next, store));
            app.MapControllers();
            Functions.Map(app, "/" + Prefix + "/", store);
            await app.StartAsync();

            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new ServerHost(app, store, address.TrimEnd('/') + "/" + Prefix + "/");
        }

        public async ValueTask DisposeAsync()
        {
            await App.StopAsync();
            await App.DisposeAsync();
        }

        private static Microsoft.OData.Edm.IEdmModel BuildModel()
        {
            var builder = new ODataConventionModelBuilder();
            builder.EntitySet<Client>("Clients");
            builder.EntitySet<Department>("Departments");
            builder.EntitySet<Project>("Projects");
            builder.EntitySet<TaskItem>("Tasks");
            builder.EntitySet<User>("Users");
            builder.EntitySet<TimeEntry>("TimeEntries");
            return builder.GetEdmModel();
        }

        // Every request but GetAPIKey and the service documents needs a known X-EvroTroApiKey.
        private static Task CheckApiKey(HttpContext context, Func<Task> next, Store store)
        {
            var path = context.Request.Path.Value ?? "";
            var operation = path.StartsWith("/" + Prefix + "/") ? path.Substring(Prefix.Length + 2) : null;
            if (operation == null || operation == "" || operation == "GetAPIKey" || operation == "$metadata")
                return next();
            var key = context.Request.Headers["X-EvroTroApiKey"].ToString();
            if (key.Length == 0)
                throw Functions.Refused(Functions.InvalidApiKey, "The API key is missing.");
            lock (store.Lock)
                context.Items["User"] = Functions.OfActiveCompany(store, store.Users.FirstOrDefault(u => u.ApiKey == key && u.Active)
                                                                        ?? throw Functions.Refused(Functions.ApiKeyUnknown, "The API key is unknown."));
            return next();
        }

        // Errors go out as OData V3 style XML (m:error with m:code and m:message) with the standard reason phrase.
        private static async Task WriteErrorsAsXml(HttpContext context, Func<Task> next)
        {
            var original = context.Response.Body;
            var buffer = new MemoryStream();
            context.Response.Body = buffer;
            string code = null, message = null;
            try
            {
                await next();
            }
            catch (ApiError e)
            {
                context.Response.StatusCode = e.Status;
                code = e.Code;
                message = e.Message;
            }
            catch (FormatException e)
            {
                context.Response.StatusCode = 400;
                message = e.Message;
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                message = e.Message;
            }

            var status = context.Response.StatusCode;
            if (status >= 400 && (message != null || !(context.Response.ContentType ?? "").Contains("xml")))
            {
                if (message == null)
                {
                    var text = System.Text.Encoding.UTF8.GetString(buffer.ToArray());
                    try { message = JsonDocument.Parse(text).RootElement.GetProperty("error").GetProperty("message").GetString(); }
                    catch (Exception) { message = text.Length > 0 ? text : ReasonPhrases.GetReasonPhrase(status); }
                }
                var xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><m:error xmlns:m=\"http://schemas.microsoft.com/ado/2007/08/dataservices/metadata\">" +
                          "<m:code>" + SecurityElement.Escape(code ?? ReasonPhrases.GetReasonPhrase(status)) + "</m:code>" +
                          "<m:message xml:lang=\"en-US\">" + SecurityElement.Escape(message) + "</m:message></m:error>";
                buffer = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
                context.Response.Headers.Remove("Location");
                context.Response.ContentType = "application/xml;charset=utf-8";
            }

            context.Response.Body = original;
            context.Response.ContentLength = buffer.Length;
            buffer.Position = 0;
            await buffer.CopyToAsync(original);
        }
    }
}
