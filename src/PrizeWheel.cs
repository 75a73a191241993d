using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleJSON.MiniGames
{
    /// <summary>
    /// The roulette wheel: lays the segments out around the circle, turns the wheel onto the segment
    /// the server chose and shows the reward panel. rewardPanel is for ordinary gifts, rewardPanel2
    /// for a "winner" prize. The wheel sound is the AudioSource on this object (CMiniGame.AudioSet
    /// mutes it).
    /// </summary>
    public class PrizeWheel : MonoBehaviour
    {
        public CMiniGame mpMiniGame;

        /// <summary>
        /// One separator per segment; it must be at least as long as rouletteListRandom.
        /// </summary>
        public Transform[] mpSeparatorArray;

        public GameObject rewardPanel;      // 일반 상품
        public Image mpRewardImage;
        public Text mpRewardText;

        public GameObject rewardPanel2;     // 경품 당첨
        public Image mpRewardImage2;
        public Text mpRewardText2;

        public float mSpinTime = 4f;
        public int mSpinRound = 5;

        PrizeWheel_Reward[] mpRewardArray;

        /// <summary>
        /// Segment i sits at i * (360 / n) degrees clockwise from the top; its separator closes it
        /// half a step later.
        /// </summary>
        public void ApplyLayout()
        {
            mpRewardArray = mpMiniGame.mpElements.GetComponentsInChildren<PrizeWheel_Reward>();
            float tStep = 360f / mpRewardArray.Length;
            for (int i = 0; i < mpRewardArray.Length; i++)
            {
                mpRewardArray[i].mAngle = tStep * i;
                mpRewardArray[i].transform.localEulerAngles = new Vector3(0, 0, -tStep * i);
                mpRewardArray[i]._Separator.localEulerAngles = new Vector3(0, 0, -tStep * i - tStep / 2f);
            }
            mpMiniGame.mpMiniGame_Controller.Wheelimage.transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// Turns the wheel whole rounds plus the chosen segment's angle, so that segment ends under
        /// the pointer at the top, then opens the matching reward panel.
        /// </summary>
        public IEnumerator Spin(PrizeWheel_Reward tReward)
        {
            Transform tWheel = mpMiniGame.mpMiniGame_Controller.Wheelimage.transform;
            // 대기 애니메이션 정지
            mpMiniGame.mpMiniGame_Controller.Wheelimage.GetComponent<Animator>().speed = 0;
            GetComponent<AudioSource>().Play();
            SoundController.Sound.StartSpin();

            float tStart = tWheel.localEulerAngles.z;
            float tEnd = 360f * mSpinRound + tReward.mAngle;
            float tTime = 0f;
            while (tTime < mSpinTime)
            {
                tTime += Time.deltaTime;
                float t = tTime / mSpinTime;
                if (t > 1f)
                {
                    t = 1f;
                }
                // 감속 : 1 - (1 - t)^3
                float tEase = 1f - (1f - t) * (1f - t) * (1f - t);
                tWheel.localEulerAngles = new Vector3(0, 0, tStart + (tEnd - tStart) * tEase);
                yield return null;
            }
            tWheel.localEulerAngles = new Vector3(0, 0, tReward.mAngle);
            GetComponent<AudioSource>().Stop();
            SoundController.Sound.RoundSpin();

            ShowReward(tReward);
        }

        public void ShowReward(PrizeWheel_Reward tReward)
        {
            if (tReward.mType == "winner")
            {
                CGameClient.GetInst().Img(tReward.mpResult.imgUrlRoulette, this, mpRewardImage2);
                mpRewardText2.text = tReward.mpResult.msgSpecial;
                rewardPanel2.SetActive(true);
            }
            else
            {
                mpRewardImage.sprite = tReward.mpItemSprite.sprite;
                mpRewardText.text = tReward.mpItemText.text;
                rewardPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Closing either reward panel ends the round, so the back key and the event countdown
        /// may close or refresh the screen again.
        /// </summary>
        public void OnClickBtn_RewardClose()
        {
            rewardPanel.SetActive(false);
            rewardPanel2.SetActive(false);
            mpMiniGame.mIsGameIng = false;
            mpMiniGame.mpMiniGame_Controller.Wheelimage.GetComponent<Animator>().speed = 1;
        }
    }
}
