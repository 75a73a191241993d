/*
 * A nickname dialog that starts hidden and closes on Return or a Close call. On closing it shows
 * the typed name, or "Player" when the field is empty, and sends that name through SocketEmitter.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : MonoBehaviour
{
    public InputField InputFieldNickName;
    public Text NickName;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the popup is active, so Return closes it only when it is open.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Close();
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        if (string.IsNullOrEmpty(InputFieldNickName.text))
        {
           NickName.text = "Player";
        }
        else
        {
           NickName.text = InputFieldNickName.text;
        }

        SocketEmitter.SocketEmmiterObj.ChangeNick(NickName.text);
    }
}
