// Stand-in for the game's own server: the API endpoint. POST multipart form, field "data" = the request
// JSON (or, for the save calls, its AES text); dispatch on "method"; answer {status, reason, result, auth}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
	public static class ApiRoutes
	{
		public delegate JsonObject Handler(Call c);

		/// <summary>Methods answered without a session (before login, or whose request has no auth).</summary>
		static readonly HashSet<string> Open = new HashSet<string> { "get.url.asset", "get.zone", "user.login", "user.join", "nickName.check" };

		/// <summary>Session calls whose auth the client leaves empty (net.get.url: MainManager never sets it).</summary>
		static readonly HashSet<string> NoAuth = new HashSet<string> { "net.get.url" };

		static readonly System.Text.Json.JsonSerializerOptions Json = new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public const string AesKey = "1234567891234567";

		public static void Map(WebApplication app, World world)
		{
			var handlers = new Dictionary<string, Handler>();
			ApiLogin.Register(handlers);
			ApiPlay.Register(handlers);
			ApiSocial.Register(handlers);
			ApiEvents.Register(handlers);

			app.MapPost("/api", async (HttpContext ctx) =>
			{
				string data = null;
				if (ctx.Request.HasFormContentType)
				{
					var form = await ctx.Request.ReadFormAsync();
					data = form["data"];
				}
				var answer = Answer(world, handlers, data, ContentRoutes.BaseUrl(ctx.Request), out string method);
				ctx.Items["api"] = (string)answer["status"] == "ok" ? method : method + " " + (string)answer["reason"];
				// Table URLs are written "{base}/img/..." and answered with this server's own base.
				string text = answer.ToJsonString(Json).Replace("{base}", ContentRoutes.BaseUrl(ctx.Request));
				return Results.Text(text, "application/json; charset=utf-8");
			});
		}

		static JsonObject Answer(World world, Dictionary<string, Handler> handlers, string data, string baseUrl, out string method)
		{
			method = "?";
			JsonObject q;
			try
			{
				q = JsonNode.Parse(Plain(data)).AsObject();
			}
			catch (Exception)
			{
				return Fail("no_method", null);
			}
			method = q["method"]?.ToString();
			if (string.IsNullOrEmpty(method) || !handlers.TryGetValue(method, out var handler))
				return Fail("no_method", method);

			var call = new Call { World = world, Q = q, Method = method, BaseUrl = baseUrl };
			lock (world.Lock)
			{
				try
				{
					if (q["pid"] != null && call.Int("pid") != 0)
					{
						world.Members.TryGetValue(call.Int("pid"), out call.Member);
						if (call.Member == null && !Open.Contains(method))
							throw new ApiError("no_pid");
					}
					// The session token is checked when the request carries one.
					if (!Open.Contains(method) && !NoAuth.Contains(method) && q["auth"] != null)
					{
						if (call.Member == null) throw new ApiError("no_pid");
						if (!call.Member.Tokens.Contains(q["auth"].ToString())) throw new ApiError("error_auth");
					}
					var result = handler(call) ?? new JsonObject();
					var ans = new JsonObject { ["status"] = "ok", ["reason"] = "", ["result"] = result };
					if (call.Member != null)
						ans["auth"] = call.Member.NewToken();
					return ans;
				}
				catch (ApiError e)
				{
					return Fail(e.Reason, e.Message, e.Result);
				}
			}
		}

		static JsonObject Fail(string reason, string msg, JsonObject result = null)
		{
			result = result ?? new JsonObject();
			result["title"] = "알림";
			result["msg"] = msg ?? reason;
			return new JsonObject
			{
				["status"] = "error",
				["reason"] = reason,
				["result"] = result,
			};
		}

		/// <summary>The request JSON: as sent, or decrypted from the save calls' AES text.</summary>
		static string Plain(string data)
		{
			if (data == null) throw new FormatException();
			string t = data.Trim();
			if (t.StartsWith("{")) return t;
			return Decrypt(t);
		}

		/// <summary>AES-128-CBC, PKCS7, Base64; key and IV are the UTF-8 bytes of the game's 16-character key.</summary>
		public static string Decrypt(string base64)
		{
			byte[] key = Encoding.UTF8.GetBytes(AesKey);
			using var aes = Aes.Create();
			aes.Key = key;
			byte[] cipher = Convert.FromBase64String(base64.Replace(' ', '+'));
			return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, key, PaddingMode.PKCS7));
		}
	}
}
