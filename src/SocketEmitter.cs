/*
 * Sends this client's actions to the server through the SocketIO component on the object named
 * "SocketIO_nodechat", and exposes itself through a static field so other scripts can reach it.
 * Awake sets up both, so the emit methods need Awake to have run first.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SocketIO;

public class SocketEmitter : MonoBehaviour
{
    public static SocketEmitter SocketEmmiterObj;
    private SocketIOComponent socket;
    private float ping_time;

    void Awake()
    {
        SocketEmmiterObj  = gameObject.GetComponent<SocketEmitter>();
        GameObject go = GameObject.Find("SocketIO_nodechat");
        socket = go.GetComponent<SocketIOComponent>();
    }

    public void TakeDamageEmit(float damage, string idEnemy)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // The "R" round-trip format with the invariant culture keeps the value exact and
        // dot-separated, which matches how NetworkPlayerManager parses damage.
        data["damage"] = damage.ToString("R", CultureInfo.InvariantCulture);
        data["enemy_id"] = idEnemy;
        socket.Emit("takeDamage", new JSONObject(data));
    }

    public void ChangeNick(string nickname)
    {
        socket.Emit("changeNick", nickname);
    }

    public void EmitMessage(string message)
    {
        socket.Emit("talk", message);
    }

    public void ShootEmit()
    {
        socket.Emit("shoot");
    }

    public void RoomCreateEmit()
    {
        // The room and connected payloads send fixed strings in every field except the room name.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["zone_pid"] = "1_1";
        data["nickName"] = "kkkk";
        data["auth"] = "authvalue";
        socket.Emit("roomCreate", new JSONObject(data));
    }

    public void RoomJoinEmit(string room)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["room"] = room;
        data["zone_pid"] = "1_2";
        data["nickName"] = "kkkk2";
        data["auth"] = "authvalue2";
        socket.Emit("roomJoin", new JSONObject(data));
    }

    public void ConnectedEmit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["zone"] = "1";
        data["pid"] = "2";
        data["nickName"] = "kkkk2";
        socket.Emit("connected", new JSONObject(data));
    }
}
