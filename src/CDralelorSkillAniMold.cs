using UnityEngine;

public class CDralelorSkillAniMold : MonoBehaviour {

    public Animator mpDralelorAni;
	public Animation mpDralelorAnimation;
	public AnimationClip[] dralelorAni;


	void Start () {
        // The panel starts on character 1002.
        SetDralelorAni(1002);
	}
	
	public void SetDralelorAni(int charIndex)
	{
		
		// Only 1002 plays a clip ("CroDralelor"). Other ids play nothing, but the Animator is still
		// enabled.
		switch (charIndex)
		{
			case 1002:
				mpDralelorAnimation.Play("CroDralelor");
				break;
			case 1003:
				break;
			case 1004:
				break;
			case 1005:
				break;
			case 1006:
				break;
			case 1007:
				break;
			case 1008:
				break;
			case 1009:
				break;
			case 1010:
				break;
		}
        mpDralelorAni.enabled = true;
	}
}
