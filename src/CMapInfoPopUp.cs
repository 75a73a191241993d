/*
 * Sets up the map info popup. Create hands each child component a reference back to this popup,
 * initialises the star and skill parts, and loads the selected character's image. QuestionMark
 * opens the tutorial from its first page.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Text;
public class CMapInfoPopUp : MonoBehaviour
{

    //소속 class 선언
    public CMapInfoPopUpMold mpMapInfoPopUpMold;
    public CPopStar mpPopStar;
    public CPopupMission mpPopMission;
    public CMapInfoSkill mpMapInfoSkill;
    public Image mpCharImg;
    public GameObject mapTutorialPanel;

    public void Create()
    {
        //소속 class Create함수 호출(초기화)
        mpPopStar.SetMapInfoPopUp(this);
        mpPopStar.Create();

        // The mission part only receives the reference here; its Create is not called.
        mpPopMission.SetMapInfoPopUp(this);

        mpMapInfoSkill.SetMapInfoPopUp(this);
        mpMapInfoSkill.Create();

        //캐릭터 이미지 정보 불러오기
        StringBuilder tid = new StringBuilder("Images/Char/");
        tid.Append(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
        // Characters with more than three slots use the "mc" image variant and all others use "m",
        // each appended to the character id under Images/Char/.
        if(CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
        {
            tid.Append("mc");
            mpCharImg.sprite = Resources.Load<Sprite>(tid.ToString());
        }
        else
        {
            tid.Append("m");
            mpCharImg.sprite = Resources.Load<Sprite>(tid.ToString());
        }
        tid = null;
    }

    public void SetMapInfoPopUpMold(CMapInfoPopUpMold tpMapInfoPopUpMold)
    {
        mpMapInfoPopUpMold = tpMapInfoPopUpMold;
    }

    public void QuestionMark()
    {
        SoundController.Sound.TabButtonClick();

        mapTutorialPanel.SetActive(true);
        // Resets the page counter before showing page 0, so the tutorial always restarts at the
        // first page.
        mapTutorialPanel.GetComponent<ContorllerTutorial>().currentPageNum = 0;
        mapTutorialPanel.GetComponent<ContorllerTutorial>().Page(0);
    }
}
