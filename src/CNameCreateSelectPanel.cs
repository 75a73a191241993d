/*
 * A CMold exposing the Text where CNameCreateMold writes the nickname confirmation message.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNameCreateSelectPanel : CMold
{
    public Text mpContentText;
}
