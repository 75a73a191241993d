/*
 * Fills a rank-change panel for an up or down result: the arrow and effect sprites (index 1 for
 * up, 0 for down), the big rank icon loaded from Resources by grade, and the rank number. The
 * panel's Button becomes interactable 1.5 seconds later through a delayed Invoke. Clicking it
 * calls SetOnButton on the battle result UI and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class mpChangeRank : MonoBehaviour
{
    public Image rankChangeTexgImage;
    public Sprite[] rankupdown;
    public Image rankImage;
    public Text rankText;

    public Image changeEffectImage;
    public Sprite[] changeEffect;

    public RankBattleResultUI rankBattleUI;

    public mpChangeRank()
    {
    }

    public void SetRankUp(int grade, int rank)
    {
        this.rankChangeTexgImage.sprite = this.rankupdown[1];
        this.changeEffectImage.sprite = this.changeEffect[1];
        // Grade 3, for example, gives the path "Images/Ranking/bigrank3". If no such asset exists,
        // Resources.Load returns null and the image is left without a sprite.
        StringBuilder stringBuilder = new StringBuilder("Images/Ranking/bigrank");
        stringBuilder.Append(grade);
        this.rankImage.sprite = Resources.Load<Sprite>(stringBuilder.ToString());
        this.rankText.text = rank.ToString();
        // Invoke finds SetButtonOn by its string name, so renaming that method breaks the delay
        // without any compile error.
        Invoke("SetButtonOn", 1.5f);
    }

    public void SetRankDown(int grade, int rank)
    {
        this.rankChangeTexgImage.sprite = this.rankupdown[0];
        this.changeEffectImage.sprite = this.changeEffect[0];
        StringBuilder stringBuilder = new StringBuilder("Images/Ranking/bigrank");
        stringBuilder.Append(grade);
        this.rankImage.sprite = Resources.Load<Sprite>(stringBuilder.ToString());
        this.rankText.text = rank.ToString();
        Invoke("SetButtonOn", 1.5f);
    }



    private void SetButtonOn()
    {
        this.gameObject.GetComponent<Button>().interactable = true;
    }

    public void OnClickBtn_TouchDown()
    {
        this.rankBattleUI.SetOnButton();
        this.gameObject.SetActive(false);
    }

}
