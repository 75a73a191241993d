/*
 * Turns socket events from the server into changes on remote tanks and on the local "Player"
 * object. Start registers one handler for each event name. Each handler pulls quoted strings out
 * of the event data, finds the sender by id and forwards the call to its NetworkPlayerController.
 * PlayersDictionary is the shared registry: an unknown id gets a tank on first use, "connected"
 * stores its id with a null value, and "destroy" removes the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using SocketIO;
using System.Text.RegularExpressions;
using System;
using System.Globalization;

public class NetworkPlayerManager : MonoBehaviour
{

    public SocketIOComponent socket;
    public GameObject NetworkPlayerPrefab;
    /// <summary>
    /// A null value marks an id added by the connected event rather than a spawned tank, and
    /// TakeDamage sends damage for such ids to the local tank instead.
    /// </summary>
    public Dictionary<string, NetworkPlayerController> PlayersDictionary = new Dictionary<string, NetworkPlayerController>();
    GameObject _tankObject;

    // Use this for initialization
    void Start()
    {
        socket.On("move", Move);
        socket.On("connected", Сonnected);
        socket.On("shoot", Shoot);
        socket.On("destroy", DestroyPlayer);
        socket.On("rotate", Rotate);
        socket.On("rotateGun", RotateGun);
        socket.On("changeNick", ChangeNick);
        socket.On("talk", Talk);
        socket.On("takeDamage", TakeDamage);
        _tankObject = GameObject.Find("Player");
    }

    void Move(SocketIOEvent obj)
    {
        var player = GetPlayer(JsonToString(obj.data.GetField("id").ToString(), "\""));
        player.Move(JsonToVecter3(JsonToString(obj.data.GetField("position").ToString(), "\"")));
    }

    void Rotate(SocketIOEvent obj)
    {
        var player = GetPlayer(JsonToString(obj.data.GetField("id").ToString(), "\""));
        player.Rotate(JsonToQuaternion(JsonToString(obj.data.GetField("position").ToString(), "\"")));
    }

    void RotateGun(SocketIOEvent obj)
    {
        var player = GetPlayer(JsonToString(obj.data.GetField("id").ToString(), "\""));
        player.RotateGun(JsonToQuaternion(JsonToString(obj.data.GetField("position").ToString(), "\"")));
    }

    void DestroyPlayer(SocketIOEvent obj)
    {
        // The destroy payload is the bare quoted id, not an object with an id field.
        string id = JsonToString(obj.data.ToString(), "\"");
        NetworkPlayerController networkPlayer = GetPlayer(id);
        // The entry is removed at once but the object is destroyed only after three seconds, so a
        // later event with the same id creates a fresh tank.
        PlayersDictionary.Remove(id);
        Destroy(networkPlayer.gameObject, 3f);
    }

    void Shoot(SocketIOEvent obj)
    {
        string id = JsonToString(obj.data.ToString(), "\"");
        var networkPlayer = GetPlayer(id);
        networkPlayer.Shoot();
    }

    void TakeDamage(SocketIOEvent obj)
    {
        string enemyId = JsonToString(obj.data.GetField("enemy_id").ToString(), "\"");
        // Unlike the other handlers, which create a tank through GetPlayer, this one ignores ids
        // it has never seen.
        if (PlayersDictionary.ContainsKey(enemyId))
        {
            var enemy = PlayersDictionary[enemyId];
            if (enemy != null)
            {
                enemy.TakeDamage(float.Parse(JsonToString(obj.data.GetField("damage").ToString(), "\""), CultureInfo.InvariantCulture));
            }
            else if (_tankObject != null)
            {
                TankHealth player = _tankObject.GetComponent<TankHealth>();
                player.TakeDamage(float.Parse(JsonToString(obj.data.GetField("damage").ToString(), "\""), CultureInfo.InvariantCulture));
            }
        }
    }

    void Сonnected(SocketIOEvent obj)
    {
        string id = JsonToString(obj.data.ToString(), "\"");
        PlayersDictionary.Add(id, null);
    }

    void Talk(SocketIOEvent obj)
    {
        if (_tankObject != null)
        {
            ChatSystem player = _tankObject.GetComponent<ChatSystem>();
            player.NetworkPlayerSay(JsonToString(obj.data.GetField("message").ToString(), "\""));
        }
    }

    void ChangeNick(SocketIOEvent obj)
    {
        var networkPlayer = GetPlayer(JsonToString(obj.data.GetField("id").ToString(), "\""));
        networkPlayer.NickName.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
    }

    NetworkPlayerController GetPlayer(string id)
    {
        // Any event for an unknown id spawns a tank, so a player's first move, rotate, shoot or
        // nick event is what makes its tank appear.
        if (!PlayersDictionary.ContainsKey(id))
            return CreatePlayer(id);
        else
            return PlayersDictionary[id];
    }

    void OnCreatePlayer()
    {
        if (_tankObject != null)
        {
            var tankController = _tankObject.GetComponent<TankController>();
            tankController.InitPlayer();
        }
    }

    NetworkPlayerController CreatePlayer(string id)
    {
        // Each new remote tank first calls InitPlayer on the local tank's TankController, if the
        // Player object exists.
        OnCreatePlayer();
        GameObject networkPlayer = Instantiate(NetworkPlayerPrefab);
        networkPlayer.name = id;
        NetworkPlayerController npc = networkPlayer.GetComponent<NetworkPlayerController>();
        npc.Id = id;

        PlayersDictionary.Add(id, npc);
        return npc;
    }

    Quaternion JsonToQuaternion(string target)
    {
        Quaternion quaternion;
        string pattern = ",";
        // The string must have at least four comma-separated parts. For example, "0,0.7,0,0.7"
        // gives x 0, y 0.7, z 0 and w 0.7, and the invariant culture means the decimal separator
        // is always a dot.
        string[] substrings = Regex.Split(target, pattern);
        quaternion = new Quaternion(float.Parse(substrings[0], CultureInfo.InvariantCulture), float.Parse(substrings[1], CultureInfo.InvariantCulture), float.Parse(substrings[2], CultureInfo.InvariantCulture), float.Parse(substrings[3], CultureInfo.InvariantCulture));
        return quaternion;
    }

    Vector3 JsonToVecter3(string target)
    {
        Vector3 vector;
        string pattern = ",";
        string[] substrings = Regex.Split(target, pattern);
        vector = new Vector3(float.Parse(substrings[0], CultureInfo.InvariantCulture), float.Parse(substrings[1], CultureInfo.InvariantCulture), float.Parse(substrings[2], CultureInfo.InvariantCulture));
        return vector;
    }

    /// <summary>
    /// Returns the text between the first two double quotes: for "\"abc\"" the split gives "",
    /// "abc", "" and the result is abc. Input with no quote throws IndexOutOfRangeException.
    /// </summary>
    string JsonToString(string target, string s)
    {
        string[] substrings = Regex.Split(target, s);
        return substrings[1];
    }
}
