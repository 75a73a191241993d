/*
 * Shows a character's equip image, loaded from Resources by character id, and keeps that id in
 * mCharId.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CEquipFrame : CMold {
    public Image mpImageChar;
    public int mCharId;
	public CExpBar mpExpBar;
    public void SetCharImg(int tcharId)
    {
        mCharId = tcharId;
		// Id 12 loads Images/Char/EquipChar/12.
		StringBuilder tpStr = new StringBuilder("Images/Char/EquipChar/");
		tpStr.Append (tcharId);

		mpImageChar.sprite = Resources.Load<Sprite> (tpStr.ToString ());
		tpStr = null;
    }

	public void SetCharImg(int tcharId , bool isDralelor)
	{
		mCharId = tcharId;
		// This overload adds a c prefix, so id 12 loads Images/Char/EquipChar/c12 whatever the
		// flag's value.
		StringBuilder tpStr = new StringBuilder("Images/Char/EquipChar/c");
		tpStr.Append (tcharId);

		mpImageChar.sprite = Resources.Load<Sprite> (tpStr.ToString ());
		tpStr = null;
	}
}
