/*
 * Each method activates one of four character info objects. None of them hides anything, so
 * several can be shown at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanel : MonoBehaviour
{
    public GameObject crow;
    public GameObject hani;
    public GameObject volt;
    public GameObject angel;

    public void CrowInfo()
    {
        crow.SetActive(true);
    }
    public void HaniInfo()
    {
        hani.SetActive(true);
    }
    public void VoltInfo()
    {
        volt.SetActive(true);
    }
    public void AngelInfo()
    {
        angel.SetActive(true);
    }
}
