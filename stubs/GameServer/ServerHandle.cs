// Stand-in for the game's own server: what Program.Start hands back, to learn its URL and stop it.
using System;
using Microsoft.AspNetCore.Builder;

namespace GameServer
{
	public sealed class ServerHandle : IDisposable
	{
		readonly WebApplication mApp;
		bool mStopped;

		/// <summary>The base URL it listens on, e.g. http://127.0.0.1:5080.</summary>
		public string Url { get; }

		/// <summary>The server's state (players, tables, clock), for a test that needs to look or set the time.</summary>
		public World World { get; }

		internal ServerHandle(WebApplication app, string url, World world)
		{
			mApp = app;
			Url = url;
			World = world;
		}

		public void Stop()
		{
			if (mStopped) return;
			mStopped = true;
			mApp.StopAsync().GetAwaiter().GetResult();
			((IDisposable)mApp).Dispose();
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
