// Stand-in for the game's own server: the config URL, the asset bundles, terms pages, images and videos.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
	public static class ContentRoutes
	{
		public static string BaseUrl(HttpRequest req)
		{
			return req.Scheme + "://" + req.Host.Value;
		}

		public static void Map(WebApplication app, World world)
		{
			// The game posts isLive (1 = live, 0 = test server); both get this server's API.
			app.MapMethods("/urlinfo.php", new[] { "GET", "POST" }, (HttpContext ctx) =>
				Results.Text(BaseUrl(ctx.Request) + "/api"));

			// <urlAssetBundle><Platform>/<Platform> is the manifest bundle; <urlAssetBundle><Platform>/<name> a bundle.
			app.MapGet("/bundles/{platform}/{name}", (string platform, string name) =>
			{
				if (name == platform)
					return Results.Bytes(world.Bundles.Manifest(), "application/octet-stream");
				if (world.Bundles.Files.TryGetValue(name, out var zip))
					return Results.Bytes(zip, "application/octet-stream");
				return Results.NotFound();
			});

			app.MapGet("/terms/{page}", (string page) =>
				Results.Text("<html><body>" + page + "</body></html>", "text/html"));

			// Any image path is a blank PNG, any video an empty file.
			app.MapFallback("{*path}", (HttpContext ctx) =>
			{
				string path = ctx.Request.Path.Value ?? "";
				if (Images.IsImage(path))
					return Results.Bytes(Images.BlankPng, "image/png");
				if (Images.IsVideo(path))
					return Results.Bytes(new byte[0], "video/mp4");
				return Results.NotFound();
			});
		}
	}
}
