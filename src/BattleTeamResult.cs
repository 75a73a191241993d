/*
 * Holds references to a win object and a mission-total Text, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleTeamResult : MonoBehaviour
{
    public GameObject               winObj;
    public Text                     totMission;
}
