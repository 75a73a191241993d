using UnityEngine;

public class CLevel : MonoBehaviour
{
    public TextMesh mpText;
    // Start is called before the first frame update
    void Start()
    {
        mpText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel.ToString();
        // Hides the label's parent 2.1 s after start. The string must match the method name
        // leveloff.
        Invoke("leveloff", 2.1f);
    }

    void leveloff()
    {
        mpText.transform.parent.gameObject.SetActive(false);
    }
}
