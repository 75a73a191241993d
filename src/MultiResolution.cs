/*
 * Stretches the object's x scale once at start so a layout made for 720×1280 fits the current
 * screen width, leaving y unchanged and setting z to 1.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour {

    static float BASE_WIDTH = 720f;
    static float BASE_HEIGHT = 1280f;

    Transform m_tranform;
    float baseRatio;
    float percentScale;

    void Start()
    {
        m_tranform = this.transform;
        setScale();
    }

    void setScale()
    {
        // baseRatio is the width a 720:1280 screen would have at this height. At 1080×2400 it is
        // 1350, giving a scale of 0.8. At 1080×1920 the scale is 1.
        baseRatio = BASE_WIDTH / BASE_HEIGHT * Screen.height;
        percentScale = Screen.width / baseRatio;

        m_tranform.localScale = new Vector3(m_tranform.localScale.x * percentScale, m_tranform.localScale.y, 1);
    }
}
