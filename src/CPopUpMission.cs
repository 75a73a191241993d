/*
 * Shows a stage's mission in the map info popup. SetMissionType first hides all four mission
 * images, then for types 0 to 3 shows one image and sets its rich-text line.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPopupMission : MonoBehaviour
{
    public CMapInfoPopUp mpMapInfoPopUp;
    public Text missionType;
    public GameObject[] missionImage;

    public void SetMapInfoPopUp(CMapInfoPopUp tpMapInfoPopUp)
    {
        mpMapInfoPopUp = tpMapInfoPopUp;
    }


    // 데이터 생성
    public void Create()
    {
    }

    // 미션 타입 세팅하기
    public void SetMissionType(int type)
    {
        // 일단 미션이미지들 비활성화
        missionImage[0].SetActive(false);
        // missionImage needs at least four entries, or these hide calls run past its end.
        missionImage[1].SetActive(false);
        missionImage[2].SetActive(false);
        missionImage[3].SetActive(false);

        // 미션 타입에 따라 switch문 비교
        switch (type)
        {
            // 에그윙 탈출
            case 0:
                // 에그윙 미션이미지 활성화
                missionImage[0].SetActive(true);
                // 미션타입 텍스트 세팅 "에그윙을 탈출시키세요"
                missionType.text = "- 에그윙을 <color=#FFFF00FF>탈출</color>시키세요 -";
                break;
            // Any type outside 0 to 3 leaves every image hidden and keeps the previous text.
            case 1:
                missionImage[1].SetActive(true);
                // The colour tags are Unity rich text, so they only show as a highlight when rich
                // text is enabled on missionType.
                missionType.text = "- 모든 <color=#FFFF00FF>방해물</color>을 제거하세요 -";
                break;
            case 2:
                missionImage[2].SetActive(true);
                missionType.text = "- 골든에그를 <color=#FFFF00FF>구출</color>해 주세요 -";
                break;
            case 3:
                missionImage[3].SetActive(true);
                missionType.text = "- 지정된 <color=#FFFF00FF>블록</color>만 파괴하세요 -";
                break;
        }
    }

}
