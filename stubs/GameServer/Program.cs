// Stand-in for the game's own server: the program that starts it (alone or inside a test).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class Program
	{
		public const string DefaultUrl = "http://127.0.0.1:5080";

		public static void Main(string[] args)
		{
			var app = Build(args, null, out _);
			app.Lifetime.ApplicationStarted.Register(() =>
				Console.WriteLine("game server stand-in on " + string.Join(", ", app.Urls)));
			app.Run();
		}

		/// <summary>Starts the server on url (port 0 picks a free port) and returns once it listens.</summary>
		public static ServerHandle Start(string url)
		{
			var app = Build(new string[0], url, out var world);
			app.StartAsync().GetAwaiter().GetResult();
			var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>();
			string actual = addresses != null && addresses.Addresses.Count > 0 ? addresses.Addresses.First() : url;
			return new ServerHandle(app, actual, world);
		}

		static WebApplication Build(string[] args, string url, out World world)
		{
			var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			if (url != null)
				builder.WebHost.UseUrls(url);
			else if (string.IsNullOrEmpty(builder.Configuration["urls"]))
				builder.WebHost.UseUrls(DefaultUrl);

			var app = builder.Build();
			var w = world = new World(Tables.Load(), new Bundles());
			app.UseWebSockets();
			app.Use(async (ctx, next) =>
			{
				try
				{
					await next();
				}
				catch (Exception e)
				{
					Console.WriteLine("[server] " + e);
					ctx.Response.StatusCode = 500;
				}
				string method = ctx.Items.TryGetValue("api", out var m) ? " " + m : "";
				Console.WriteLine("[server] " + ctx.Request.Method + " " + ctx.Request.Path + method + " " + ctx.Response.StatusCode);
			});
			ContentRoutes.Map(app, w);
			ApiRoutes.Map(app, w);
			SocketRoutes.Map(app, w);
			return app;
		}
	}
}
