/*
 * Registers with the anti-cheat injection detector and shows, every frame in a text field, whether
 * a detection has fired; once set, the flag never resets.
 */
using UnityEngine;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.Common;
using UnityEngine.UI;
public class T_InjectionTest : MonoBehaviour
{
    bool isCheat = false;
    public Text log;

    void Start()
    {
        InjectionDetector.StartDetection(OnInjectionDetected);
    }
    public void OnInjectionDetected()
    {
        isCheat = true;
    }


    private void Update()
    {
        SetLog(isCheat.ToString());
    }

    void SetLog(string str)
    {
        log.text = str;
    }
}
