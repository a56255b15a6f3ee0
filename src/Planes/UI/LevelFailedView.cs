/*
 * Fills and animates the level-failed screen. SetUp picks a header from one of two text pools
 * based on the share of planes landed, and sends the landed count to two text animations. Enabling
 * the view plays the sequence, shows coins gained since CountCoinsText's baseline, and after a
 * realtime delay calls the score module's UpdateOverall with false. Editor buttons rebuild the
 * animation list and preview each header pool.
 */
using System.Collections;
using System.Collections.Generic;
using Planes.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
using Text = UnityEngine.UI.Text;

namespace Planes.UI
{
    public class LevelFailedView : View
    {
        [SerializeField] private Text headerText;
        [SerializeField] private TextAnimation planesCountText;
        [SerializeField] private TextAnimation totalScoreText;
        [SerializeField] private float overallUpdatedelay;

        [SerializeField] private List<string> almostTextsList;
        [SerializeField] private List<string> standardTextsList;

        [SerializeField] private AnimationSequence animations;

        [SerializeField] CountCoinsText countCoinsText;
        [SerializeField] Text getCoinText;

        public void SetUp(int planesScoreCount, int planesToLand)
        {
            // The float cast avoids integer division: 3 of 5 gives 0.6, which picks the "almost"
            // pool. With planesToLand 0, a positive count gives infinity (almost pool) and 0 gives
            // NaN (standard pool).
            SetHeader((float)planesScoreCount / planesToLand);
            SetPlanesCount(planesScoreCount);
            SetTotalScore(planesScoreCount);
        }

        private void SetHeader(float lvlProgress)
        {
            headerText.text = lvlProgress >= 0.6f ? almostTextsList.GetRandom() : standardTextsList.GetRandom();
        }

        private void SetPlanesCount(int planesCount)
        {
            planesCountText.SetUp(planesCount.ToString());
        }

        private void SetTotalScore(int totalScore)
        {
            totalScoreText.SetUp(totalScore.ToString());
        }

        private void OnEnable()
        {
            PlayAnimations();
            getCoinText.text = countCoinsText.GetCollectedCoinCount().ToString();
        }

        private void PlayAnimations()
        {
            animations.Play();
            StartCoroutine(SetOverall());
        }

        private IEnumerator SetOverall()
        {
            // WaitForSecondsRealtime keeps counting when timeScale is 0.
            yield return new WaitForSecondsRealtime(overallUpdatedelay);
            CoreModules.Core.Score.UpdateOverall(false);
        }

        [Button(ButtonSizes.Small)]
        void SetAnimations()
        {
            foreach (TextAnimation animation in GetComponentsInChildren<TextAnimation>())
            {
                // Each child is appended with zero delay, so pressing the button twice duplicates
                // the entries.
                animations.animations.Add(new AnimationSequence.Animation(0f, animation));
            }
        }

        [Button(ButtonSizes.Small)]
        void AlmostText()
        {
            SetHeader(0.9f);
        }

        [Button(ButtonSizes.Small)]
        void StandardText()
        {
            SetHeader(0.2f);
        }
    }
}
