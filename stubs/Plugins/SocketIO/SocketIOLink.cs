// Stand-in for the Unity socket.io client plug-in (namespace SocketIO): the connection shared by
// SocketIOComponent and SocketIOComponent_GameRoom. The protocol is handed to the NuGet package
// SocketIOClient (Engine.IO v4, WebSocket transport only). The target is the component's url sent
// to GAME_SERVER (Settings.Redirect), its path up to "/socket.io" being the Engine.IO path.
// The package calls back on pool threads: received events wait in a queue that the component
// empties in Update, on the game's thread. Emits made before the socket is open wait for it.
// So that game time doesn't outrun the server, frames wait (Runtime.Track, real time) while the
// socket connects and, after the connect and after each emit, until the next event arrives or
// REPLY_WAIT_MS pass.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using SocketIOClient;
using SocketIOClient.Common;
using UnityEngine;
using UnityEngine.StandIn;

namespace SocketIO
{
    internal class SocketIOLink
    {
        private readonly string mTag;
        private readonly object mLock = new object();
        private readonly List<KeyValuePair<string, object>> mPending = new List<KeyValuePair<string, object>>();
        private readonly ConcurrentQueue<KeyValuePair<string, JSONObject>> mReceived = new ConcurrentQueue<KeyValuePair<string, JSONObject>>();

        private global::SocketIOClient.SocketIO mClient;
        private string mUrl;
        private bool mOpen;
        private bool mDead;
        private Task mSendChain = Task.CompletedTask;
        private TaskCompletionSource<bool> mNextEvent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        private const int REPLY_WAIT_MS = 300;

        public SocketIOLink(string tag)
        {
            mTag = tag;
        }

        public bool IsConnected
        {
            get { lock (mLock) { return mClient != null && mOpen; } }
        }

        // Opens a connection to url unless one to the same url is open or opening.
        public void Connect(string url)
        {
            lock (mLock)
            {
                if (mClient != null && !mDead && url == mUrl)
                {
                    return;
                }
            }
            Drop(false);

            string tTarget = Settings.Redirect(url);
            Uri tUri = new Uri(tTarget);
            string tPath = tUri.AbsolutePath;
            int tIndex = tPath.IndexOf("/socket.io", StringComparison.Ordinal);
            tPath = tIndex < 0 ? "/socket.io" : tPath.Substring(0, tIndex + "/socket.io".Length);
            string tScheme = (tUri.Scheme == "wss" || tUri.Scheme == "https") ? "https" : "http";

            SocketIOOptions tOptions = new SocketIOOptions();
            tOptions.Path = tPath;
            tOptions.EIO = EngineIO.V4;
            tOptions.Transport = TransportProtocol.WebSocket;
            tOptions.AutoUpgrade = false;
            // No reconnection: once OnLost marks the link dead it stays down until Connect is
            // called again, unlike the plug-in's SocketIOComponent, which keeps reconnecting after
            // its reconnectDelay.
            tOptions.Reconnection = false;
            tOptions.ConnectionTimeout = TimeSpan.FromSeconds(10);
            NameValueCollection tQuery = new NameValueCollection();
            foreach (string tPart in tUri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] tKv = tPart.Split('=', 2);
                if (tKv[0] != "EIO" && tKv[0] != "transport")
                {
                    tQuery[Uri.UnescapeDataString(tKv[0])] = tKv.Length > 1 ? Uri.UnescapeDataString(tKv[1]) : "";
                }
            }
            if (tQuery.Count > 0)
            {
                tOptions.Query = tQuery;
            }

            global::SocketIOClient.SocketIO tClient = new global::SocketIOClient.SocketIO(new Uri(tScheme + "://" + tUri.Authority), tOptions);
            tClient.OnConnected += (sender, e) => OnOpen(tClient);
            tClient.OnDisconnected += (sender, reason) => OnLost(tClient, reason);
            tClient.OnAny((name, ctx) =>
            {
                if (mClient == tClient)
                {
                    mReceived.Enqueue(new KeyValuePair<string, JSONObject>(name, FirstArgument(name, ctx.RawText)));
                    EventArrived();
                }
                return Task.CompletedTask;
            });
            lock (mLock)
            {
                mClient = tClient;
                mUrl = url;
                mOpen = false;
                mDead = false;
            }
            Debug.Log("[" + mTag + "] connecting to " + tScheme + "://" + tUri.Authority + tPath);
            Task tConnect = ConnectAsync(tClient);
            Runtime.Track(tConnect);
        }

        // Sends the disconnect and stops; emits still waiting are dropped.
        public void Close()
        {
            Drop(true);
        }

        // arg: null (no argument), a string, or a JsonNode.
        public void Emit(string ev, object arg)
        {
            lock (mLock)
            {
                if (mClient != null && mOpen)
                {
                    Send(mClient, ev, arg);
                }
                else
                {
                    mPending.Add(new KeyValuePair<string, object>(ev, arg));
                }
            }
        }

        public bool TryTake(out string ev, out JSONObject data)
        {
            KeyValuePair<string, JSONObject> tItem;
            if (mReceived.TryDequeue(out tItem))
            {
                ev = tItem.Key;
                data = tItem.Value;
                return true;
            }
            ev = null;
            data = null;
            return false;
        }

        private async Task ConnectAsync(global::SocketIOClient.SocketIO client)
        {
            try
            {
                Task tReply = NextEvent();
                await client.ConnectAsync();
                await Task.WhenAny(tReply, Task.Delay(REPLY_WAIT_MS));
            }
            catch (Exception ex)
            {
                Log("connect failed: " + ex.Message);
                lock (mLock)
                {
                    if (mClient == client)
                    {
                        mDead = true;
                    }
                }
            }
        }

        private void OnOpen(global::SocketIOClient.SocketIO client)
        {
            lock (mLock)
            {
                if (mClient != client)
                {
                    return;
                }
                mOpen = true;
                foreach (KeyValuePair<string, object> tEmit in mPending)
                {
                    Send(client, tEmit.Key, tEmit.Value);
                }
                mPending.Clear();
            }
            Log("open " + client.Id);
            mReceived.Enqueue(new KeyValuePair<string, JSONObject>("open", null));
        }

        private void OnLost(global::SocketIOClient.SocketIO client, string reason)
        {
            lock (mLock)
            {
                if (mClient != client)
                {
                    return;
                }
                mOpen = false;
                mDead = true;
            }
            Log("closed: " + reason);
            mReceived.Enqueue(new KeyValuePair<string, JSONObject>("close", null));
            EventArrived();
        }

        // closing: Close() (drops the waiting emits and says so); else a reconnect.
        private void Drop(bool closing)
        {
            global::SocketIOClient.SocketIO tClient;
            Task tChain;
            lock (mLock)
            {
                tClient = mClient;
                tChain = mSendChain;
                mClient = null;
                mOpen = false;
                if (closing)
                {
                    mPending.Clear();
                }
            }
            if (tClient == null)
            {
                return;
            }
            if (closing)
            {
                Debug.Log("[" + mTag + "] close");
            }
            Task tClose = tChain.ContinueWith(async t =>
            {
                try
                {
                    await tClient.DisconnectAsync();
                }
                catch (Exception)
                {
                }
                tClient.Dispose();
            }).Unwrap();
            Runtime.Track(tClose);
        }

        // Called under mLock: sends in the order of the calls.
        private void Send(global::SocketIOClient.SocketIO client, string ev, object arg)
        {
            mSendChain = mSendChain.ContinueWith(async t =>
            {
                try
                {
                    Task tReply = NextEvent();
                    if (arg == null)
                    {
                        await client.EmitAsync(ev);
                    }
                    else
                    {
                        await client.EmitAsync(ev, new object[] { arg });
                    }
                    await Task.WhenAny(tReply, Task.Delay(REPLY_WAIT_MS));
                }
                catch (Exception ex)
                {
                    Log("emit " + ev + " failed: " + ex.Message);
                }
            }).Unwrap();
            Runtime.Track(mSendChain);
        }

        private Task NextEvent()
        {
            lock (mLock)
            {
                return mNextEvent.Task;
            }
        }

        private void EventArrived()
        {
            TaskCompletionSource<bool> tDone;
            lock (mLock)
            {
                tDone = mNextEvent;
                mNextEvent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            }
            tDone.TrySetResult(true);
        }

        // From the package's threads: printed on the game's thread.
        private void Log(string text)
        {
            string tLine = "[" + mTag + "] " + text;
            Runtime.Post(() => Debug.Log(tLine));
        }

        // RawText is the event's JSON array: ["name", arg0, ...]; the first argument becomes data.
        private static JSONObject FirstArgument(string name, string rawText)
        {
            JsonArray tArray = JsonNode.Parse(rawText) as JsonArray;
            if (tArray == null)
            {
                return new JSONObject((JsonNode)null);
            }
            int tFirst = 0;
            if (tArray.Count > 0 && tArray[0] is JsonValue && tArray[0].GetValueKind() == System.Text.Json.JsonValueKind.String && tArray[0].GetValue<string>() == name)
            {
                tFirst = 1;
            }
            JsonNode tData = tArray.Count > tFirst ? tArray[tFirst] : null;
            if (tData != null)
            {
                tData = tData.DeepClone();
            }
            return new JSONObject(tData);
        }
    }
}
