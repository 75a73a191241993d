/*
 * Counts seconds while check is set and passes the total to the win event's time score on request.
 */
using UnityEngine;

public class TEST_Timer : MonoBehaviour
{
    public float timer;
    float fps;
    float msec;

    public bool check=true;
    private void Update()
    {
        if(check)
            timer += Time.deltaTime;
    }

    
    public void SendTimerScore()//Win이벤트에 타임기록
    {
        WinEventUI.win.eventTimeScore = timer;
        
    }
}
