/*
 * Scrolls the object rightward from local x -592, moving 0.04 along its own x axis every 0.05 s,
 * and jumps back to -592 once x reaches 592. Each Display run starts a new one, which keeps the
 * loop going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayText : MonoBehaviour
{
    public string text;
    public Text DpText;
    Transform trans;

    void Awake()
    {
        trans = transform;
        trans.localPosition = new Vector2(-592f, 0f);
    }
    void Start()
    {
        trans = transform;
        StartCoroutine("Display");
    }
    IEnumerator Display()
    {
        if (trans.localPosition.x < 592.0f)
        {
            trans.Translate(new Vector2(0.04f, 0f));

        } else
        {
            trans.localPosition = new Vector2(-592f, 0f);
        }
        yield return new WaitForSeconds(0.05f);
        StartCoroutine("Display");
    }
}
