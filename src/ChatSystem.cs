using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChatSystem : MonoBehaviour
{
    public Text NickName; 
    int _lastLogLen = 0;//log length while last update
    List<string> _logList = new List<string>();//all log messages being displayed
    int _maxLogMessages = 200;//amount of all log messages that could be in list
    bool _visible = true;
    String _stringToEdit = String.Empty;//current edit
    public GUIStyle PrintGUIStyle= new GUIStyle();//gui style for log messages
    Vector2 _scrollPos = new Vector2(0, 0);//current position of scroll
    float _maxLogLabelHeight = 100;//max height of one log message

    // Use this for initialization
    void Start()
    {
        // Lets key presses still reach Input while the text field has focus, so Update can see
        // Return and send the typed text.
        Input.eatKeyPressOnTextFieldFocus = false;
        _logList.Add("Press Esc to chat");
    }

    /// <summary>
    /// Keeps at most _maxLogMessages entries by dropping the oldest.
    /// </summary>
    void print(string str)
    {
        _logList.Add(str);
        if (_logList.Count > _maxLogMessages)
        {
            _logList.RemoveAt(0);
        }
    }

    void OnGUI()
    {
        //setup style for log messages
        PrintGUIStyle.normal.textColor = Color.white;//set default color of font
        //create background
        GUI.Label(new Rect(0, Screen.height - 200, 220 , 150 ), string.Empty, "box");
        //create chat
        if (_visible == true)
        {
            //set name of current control
            GUI.SetNextControlName("chatWindow");
            //make copy of style
            GUIStyle textFieldGUIStyle = new GUIStyle(GUI.skin.textField);
            //set font from log messages style
            textFieldGUIStyle.font = PrintGUIStyle.font;
            //create text field
            _stringToEdit = GUI.TextField(new Rect(0, Screen.height - 50, 220, 30), _stringToEdit, 30, textFieldGUIStyle);
            //create send button
            if (GUI.Button(new Rect(220, Screen.height - 50, 50, 30), "Send"))
            {
                sendMessage();
            }
            //escape
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GUI.FocusControl("chatWindow");
            }

            //display current log messages
            float lblScrollHeight = 0;
            float fullWidth = 180;
            // Heights are measured first because BeginScrollView needs the total content height
            // before any label is drawn.
            float[] heights = new float[_logList.Count];
            float totalHeight = 0f;
            int index = 0;
            foreach (string s in _logList)
            {
                // Each message is capped at _maxLogLabelHeight, so a long one is clipped rather
                // than filling the box.
                float height = Mathf.Min(_maxLogLabelHeight, PrintGUIStyle.CalcHeight(new GUIContent(s), fullWidth));
                heights[index++] = height;
                // The 5 is the gap below each label, e.g. three 20-high messages give 75.
                totalHeight += height + 5;
            }

            lblScrollHeight = totalHeight;
            // Jumps to the bottom only when the message count changes, so manual scrolling holds
            // until then.
            if (_lastLogLen != _logList.Count)//auto scolling
            {
                _scrollPos = new Vector2(0, lblScrollHeight);
                _lastLogLen = _logList.Count;
            }

            _scrollPos = GUI.BeginScrollView(new Rect(0, Screen.height - 150 - 50, 220, 150), _scrollPos, new Rect(0, 0, 200, lblScrollHeight));
            float height2 = 0;
            index = 0;
            foreach (string s in _logList)
            {
                float height = heights[index++];
                GUI.Label(new Rect(10, height2, fullWidth, height), s, PrintGUIStyle);
                height2 += height + 5;
            }
            GUI.EndScrollView();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //check enter
        if (Input.GetKeyDown(KeyCode.Return))
        {
            sendMessage();
        }
    }

    void sendMessage()
    {
        //if there is no empty string it will send it to all clients
        if (_stringToEdit != string.Empty)
        {
            // The sender's own line is added here as well as being emitted.
            _logList.Add(string.Empty + NickName.text + ": " + _stringToEdit);
            SocketEmitter.SocketEmmiterObj.EmitMessage(string.Empty + NickName.text + ": " + _stringToEdit);
            _stringToEdit = string.Empty;//clear edit
        }
    }

    public void NetworkPlayerSay(string stringToEdit)
    {
        // Empty incoming text is ignored.
        if (stringToEdit != string.Empty)
        {
            _logList.Add(string.Empty + stringToEdit);
        }
    }
}
