/*
 * Resets the seven day cells found under this panel and ticks as many check icons as the manager's
 * daily check count calls for.
 */
using UnityEngine;

public class CDailyCheckPanel : MonoBehaviour {
    public CDailyCheck mpDailyCheck;

    public CDay[]  mpCDayArray;
 
    private int pDayTotal;

	public void Create () {

        mpCDayArray = new CDay[7];
        // The array comes from the child CDay components in hierarchy order and replaces the
        // seven-slot array allocated above.
        mpCDayArray= GetComponentsInChildren<CDay>();

        for (int i=0; i < mpCDayArray.Length; i++)
        {
            mpCDayArray[i].Create();
            mpCDayArray[i].mpDayCheckIcon.Close();

        }
        // The loop has just hidden every icon, so only the count passed here ends up shown.
        DayilCheckIconOpen(mpDailyCheck.mpMainManager.mDailyCheck);

	}
	
    public void Open()
    {
        gameObject.SetActive(true);
    }
    
    public void Close()
    {
        gameObject.SetActive(false);
    }


    public void SetDailyCheck(CDailyCheck tpDailyCheck)
    {
        mpDailyCheck=tpDailyCheck;
    }


    public void DayilCheckIconOpen(int tCount)
    {

        // Counts wrap every 7: a count of 9 shows 2 icons, a count of 7 or 14 shows all 7, and a
        // count of 0 shows none.
        int temp = tCount % 7;

        if(tCount>0&&temp == 0)
        {
            for(int i = 0; i < 7; i++)
            {
                mpCDayArray[i].mpDayCheckIcon.Open();
            }
        }
        else
        {
            for(int i = 0; i < temp; i++)
            {
                mpCDayArray[i].mpDayCheckIcon.Open();
            }
        }
    }
}
