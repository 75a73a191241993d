/*
 * Drives the local player's tank each frame and sends its state to a Socket.IO server. It moves
 * the tank from CrossPlatformInput axes, keeps the main camera at a fixed offset above and behind
 * it, and sends its position, hull rotation and turret rotation. Each emit method remembers the
 * last value it sent and emits only on change, so a still tank sends nothing. InitPlayer sends the
 * full state and the nickname unconditionally. Start must find the child "topoTank" before the
 * first Update, because the turret emit reads it every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using SocketIO;

public class TankController : MonoBehaviour
{
    /// <summary>
    /// These hold the last values sent to the server; each emit method compares against one of them
    /// and updates it.
    /// </summary>
    Vector3 _prePosition_;
    Quaternion _preRotation_;
    Quaternion _preRotationGun_;

    Transform _gunObject;
    /// <summary>
    /// Assigned in the inspector; every emit goes through this socket.
    /// </summary>
    public SocketIOComponent socket;
    public float angle;
    // Use this for initialization 
    void Start()
    {
        _gunObject = this.transform.Find("topoTank");
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is in world space and does not turn with the tank, so the camera keeps a
        // fixed view 25 units up and 25 units behind on z.
        Camera.main.transform.position = this.transform.position + new Vector3(0, 25, -25);

        Vector3 mousePos = CrossPlatformInputManager.mousePosition;
        mousePos.x = CrossPlatformInputManager.GetAxis("Mouse X");
        mousePos.y = CrossPlatformInputManager.GetAxis("Mouse Y");

        if (CrossPlatformInputManager.GetAxis("Vertical") < 0)
        {
            // Translate works in local space, and the distance per frame is the axis value times
            // 20 times Time.deltaTime. For example, an axis value of 1 at 60 fps moves about 0.33
            // units.
            this.transform.Translate(Vector3.back * CrossPlatformInputManager.GetAxis("Vertical") * 20 * Time.deltaTime);
        }
        else
        {
            this.transform.Translate(Vector3.forward * CrossPlatformInputManager.GetAxis("Vertical") * 20 * Time.deltaTime);
        }

        if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
        {
            this.transform.Translate(Vector3.forward * CrossPlatformInputManager.GetAxis("Horizontal") * 20 * Time.deltaTime);
        }
        else
        {
            this.transform.Translate(Vector3.back * CrossPlatformInputManager.GetAxis("Horizontal") * 20 * Time.deltaTime);
        }

        // The turret, position and hull rotation are sent after movement, so the values reflect
        // this frame's Translate.
        EmitRotationGun();
        EmitPosition();
        EmitRotation();
    }

    /// <summary>
    /// Diagonal key pairs are tested first, so they win over single keys. Each call turns the hull
    /// 5% of the way toward a fixed world heading and moves it directly in world x/z. There is no
    /// Time.deltaTime here, so speed depends on frame rate.
    /// </summary>
    private void KeyboardPressKeyHandle()
    {
        if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            && (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)))
        {
            Quaternion targetRotation = Quaternion.AngleAxis(45f, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
            // Diagonal steps move 0.12 on both x and z, about 0.17 in total, which is close to the
            // 0.15 used for straight moves.
            transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y, transform.position.z + 0.12f);
        }
        else if ((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            && (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)))
        {
            // 45 degrees about the down axis equals -45 degrees about up, so the hull heads
            // forward-left.
            Quaternion targetRotation = Quaternion.AngleAxis(45f, Vector3.down); // up, left
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
            transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y, transform.position.z + 0.12f);
        }
        else if ((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            && (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)))
        {
            Quaternion targetRotation = Quaternion.AngleAxis(135f, Vector3.down); // лево, вниз
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
            transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y, transform.position.z - 0.12f);
        }
        else if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            && (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)))
        {
            Quaternion targetRotation = Quaternion.AngleAxis(135f, Vector3.up); // право, вниз
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
            transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y, transform.position.z - 0.12f);
        }
        else
        {
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            {
                // A zero angle gives the identity rotation, so the hull heads toward world +z
                // whatever axis is passed.
                Quaternion targetRotation = Quaternion.AngleAxis(0, Vector3.forward);
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.15f);
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                Quaternion targetRotation = Quaternion.AngleAxis(180, Vector3.down);
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.15f);
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                Quaternion targetRotation = Quaternion.AngleAxis(90f, Vector3.up);
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
                transform.position = new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z);
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                Quaternion targetRotation = Quaternion.AngleAxis(90f, Vector3.down);
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);
                transform.position = new Vector3(transform.position.x - 0.15f, transform.position.y, transform.position.z);
            }
        }
    }

    void EmitPosition()
    {
        // The engine sound plays while the position changes and stops on the first frame it does
        // not. The object must have an AudioSource.
        AudioSource audioT = GetComponent<AudioSource>();
        Vector3 position = transform.position;

        if (position != _prePosition_)
        {
            _prePosition_ = position;

            if (!audioT.isPlaying)
            {
                audioT.Play();
            }

            Dictionary<string, string> data = new Dictionary<string, string>();
            // Sent as comma-joined text under the key "position", for example "1.5,0,-3".
            data["position"] = position.x + "," + position.y + "," + position.z;
            socket.Emit("move", new JSONObject(data));
        }
        else
        {
            audioT.Stop();
        }
    }

    void EmitRotation()
    {
        Quaternion rotation = transform.rotation;
        if (rotation != _preRotation_)
        {
            _preRotation_ = rotation;
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Rotation reuses the "position" key with five fields: the quaternion's x, y, z and w,
            // then Time.frameCount.
            data["position"] = rotation.x + "," + rotation.y + "," + rotation.z + "," + rotation.w + "," + Time.frameCount;
            socket.Emit("rotate", new JSONObject(data));
        }
    }

    void EmitRotationGun()
    {
        AudioSource audioT = _gunObject.GetComponent<AudioSource>();
        // This is the turret's world rotation, so turning the hull alone changes it and triggers
        // an emit.
        Quaternion rotation = _gunObject.transform.rotation;
        if (rotation != _preRotationGun_)
        {
            if (!audioT.isPlaying)
            {
            }

            _preRotationGun_ = rotation;
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["position"] = rotation.x + "," + rotation.y + "," + rotation.z + "," + rotation.w + "," + Time.frameCount;
            socket.Emit("rotateGun", new JSONObject(data));
        }
    }

    /// <summary>
    /// Sends position, hull rotation and turret rotation regardless of the stored previous values,
    /// then the nickname. The dictionary is cleared between emits so each message carries one
    /// entry. A ChatSystem must be on the same object.
    /// </summary>
    public void InitPlayer()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        Vector3 position = transform.position;
        data["position"] = position.x + "," + position.y + "," + position.z;
        socket.Emit("move", new JSONObject(data));
        data.Clear();

        Quaternion rotation = transform.rotation;
        data["position"] = rotation.x + "," + rotation.y + "," + rotation.z + "," + rotation.w + "," + Time.frameCount;
        socket.Emit("rotate", new JSONObject(data));
        data.Clear();

        Quaternion rotationG = _gunObject.transform.rotation;
        data["position"] = rotationG.x + "," + rotationG.y + "," + rotationG.z + "," + rotationG.w + "," + Time.frameCount;
        socket.Emit("rotateGun", new JSONObject(data));
        data.Clear();

        ChatSystem chatSystem = GetComponent<ChatSystem>();
        // This event carries the plain nickname string rather than a JSON dictionary.
        socket.Emit("changeNick", chatSystem.NickName.text);
    }
}
