/*
 * Calls the shared Timer's Tick once every frame.
 */
using UnityEngine;

public class TimerUpdate : MonoBehaviour
{
    public static TimerUpdate timerupdate;

    void Update () {
        Timer.timer.Tick();
    }
}
