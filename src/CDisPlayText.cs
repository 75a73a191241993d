/*
 * One ticker message that scrolls right to left at y 540 and destroys its own object when it
 * reaches the far side.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CDisPlayText : MonoBehaviour {

    private float mTimer;
    public CDisPlayMold mpDisPlayMold;
    public Vector3 mPos = new Vector3(740,540,0);

    public Text mText;
    public bool mDel;

    private Coroutine co_StartEvent;

    public IEnumerator StartEvent()
    {
        while (true)
        {
            if (transform.localPosition.x > -738)
            {
                // mTimer grows by deltaTime/8, so the move from x 740 to -740 takes 8 s. Lerp
                // stops at -740, which passes the -738 test and triggers Destroy.
                mTimer += Time.deltaTime / 8;
                transform.localPosition = Vector3.Lerp(mPos ,new Vector3(-740,540,0), mTimer);
            }
            else
            {
                Destroy();
            }

            yield return null;
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void Create()
    {
        // Resets the start point and picks up the Text on this object, which callers write through
        // mText.
        mPos = new Vector3(740, 540, 0);
        mText = GetComponent<Text>();
    }

    public void Open()
    {
        gameObject.SetActive(true);

		// Scrolling starts only when the message is opened, not when it is created.
		co_StartEvent = StartCoroutine(StartEvent());
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
    
    public void SetDisPlayMold(CDisPlayMold tpDisPlayMold)
    {
        this.mpDisPlayMold = tpDisPlayMold;
    }
}
