using UnityEngine;
using SimpleJSON.MiniGames;

/// <summary>
/// Container of the roulette segments. CMiniGame.SetRouletteList builds new segments under it on
/// every refresh, so Init removes the previous ones first.
/// </summary>
public class CElements : MonoBehaviour
{
    public void Init()
    {
        PrizeWheel_Reward[] tRewards = GetComponentsInChildren<PrizeWheel_Reward>();
        for (int i = 0; i < tRewards.Length; i++)
        {
            // Unity destroys at frame end; the segment is detached now so a list arriving in this
            // frame is laid out without it.
            tRewards[i].transform.SetParent(null);
            Destroy(tRewards[i].gameObject);
        }
    }
}
