using UnityEngine;
using UnityEngine.UI;

namespace SimpleJSON.MiniGames
{
    /// <summary>
    /// One segment of the roulette wheel (prefabs Prefabs/PFElement_0 and PFElement_1). CMiniGame
    /// fills it from EventInfoGetAns.RouletteList; the server, not Probability, picks the winner.
    /// </summary>
    public class PrizeWheel_Reward : MonoBehaviour
    {
        /// <summary>
        /// Local draw weight; CMiniGame sets it to 0 because roulette.do decides the result.
        /// </summary>
        public float Probability;
        /// <summary>
        /// The separator line drawn after this segment (PrizeWheel.mpSeparatorArray[i]).
        /// </summary>
        public Transform _Separator;

        public string mType;
        public int mId;
        public EventInfoGetAns.RouletteList mpResult;

        public Text mpItemText;
        public Image mpItemSprite;

        /// <summary>
        /// Angle of the segment's centre on the wheel, set by PrizeWheel.ApplyLayout.
        /// </summary>
        public float mAngle;
    }
}
