// Stand-in for the Unity socket.io client plug-in: what its two socket components (SocketIO's
// SocketIOComponent, the lobby socket, and SocketIO_Gameroom's SocketIOComponent_GameRoom, the game
// room socket) do alike, each with its own event type. Connects to url (sent to GAME_SERVER) through
// SocketIOLink; handlers run in Update on the game's thread, each getting the event's first argument
// as data. Besides the server's events it raises "open" when the socket opens and "close" when it is
// lost.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOBehaviour<TEvent> : MonoBehaviour
    {
        private readonly Func<string, JSONObject, TEvent> mMake;

        protected SocketIOBehaviour(Func<string, JSONObject, TEvent> make)
        {
            mMake = make;
        }

        public string url = "ws://127.0.0.1:5080/socket.io/?EIO=4&transport=websocket";

        private SocketIOLink mLink;
        private Dictionary<string, List<Action<TEvent>>> mHandlers = new Dictionary<string, List<Action<TEvent>>>();

        private SocketIOLink Link
        {
            get
            {
                if (mLink == null)
                {
                    mLink = new SocketIOLink("SocketIO " + name);
                }
                return mLink;
            }
        }

        public bool IsConnected
        {
            get { return Link.IsConnected; }
        }

        // Creates the connection for the current url and connects.
        public void SocketConnect()
        {
            Link.Connect(url);
        }

        public void Connect()
        {
            Link.Connect(url);
        }

        public void Close()
        {
            Link.Close();
        }

        public void On(string ev, Action<TEvent> callback)
        {
            List<Action<TEvent>> tList;
            if (!mHandlers.TryGetValue(ev, out tList))
            {
                tList = new List<Action<TEvent>>();
                mHandlers[ev] = tList;
            }
            tList.Add(callback);
        }

        public void Emit(string ev)
        {
            Link.Emit(ev, null);
        }

        public void Emit(string ev, string str)
        {
            Link.Emit(ev, str);
        }

        public void Emit(string ev, JSONObject data)
        {
            Link.Emit(ev, data == null ? null : data.Node);
        }

        void Update()
        {
            string tName;
            JSONObject tData;
            while (Link.TryTake(out tName, out tData))
            {
                List<Action<TEvent>> tList;
                if (!mHandlers.TryGetValue(tName, out tList))
                {
                    continue;
                }
                TEvent tEvent = mMake(tName, tData);
                foreach (Action<TEvent> tHandler in tList.ToArray())
                {
                    try
                    {
                        tHandler(tEvent);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.ToString());
                    }
                }
            }
        }

        void OnDestroy()
        {
            Link.Close();
        }
    }
}
