/*
 * Fills and animates the level-complete screen. SetUp writes the level number and sends the planes
 * count, the bonus and their sum prefixed with "+ " to text animations. Enabling the view plays
 * the animation sequence and shows coins gained since CountCoinsText's baseline. After a realtime
 * delay it calls the score module's UpdateOverall with true.
 */
using System.Collections;
using Planes.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
using Text = UnityEngine.UI.Text;

namespace Planes.UI
{
    public class LevelFinishedView : View
    {
        [SerializeField] private Text levelText;
        [SerializeField] private TextAnimation planesCountText;
        [SerializeField] private TextAnimation levelBonusText;
        [SerializeField] private TextAnimation totalScoreText;
        [SerializeField] private float overallUpdatedelay;

        [SerializeField] private AnimationSequence animations;

        [SerializeField] CountCoinsText countCoinsText;
        [SerializeField] Text getCoinText;

        public void SetUp(int level, int planesCount, int bonusCount)
        {
            SetLevel(level);
            SetPlanesCount(planesCount);
            SetLevelBonus(bonusCount);
            // Example: 7 planes and a bonus of 3 show "+ 10".
            SetTotalScore(planesCount + bonusCount);
        }

        private void SetLevel(int lvl)
        {
            levelText.text = lvl.ToString();
        }

        private void SetPlanesCount(int planesCount)
        {
            planesCountText.SetUp(planesCount.ToString());
        }

        private void SetLevelBonus(int bonus)
        {
            levelBonusText.SetUp(bonus.ToString());
        }

        private void SetTotalScore(int totalScore)
        {
            totalScoreText.SetUp("+ " + totalScore.ToString());
        }

        private void OnEnable()
        {
            PlayAnimations();
            // The coin count is read each time the view is enabled, so it reflects the currency
            // text at that moment.
            getCoinText.text = countCoinsText.GetCollectedCoinCount().ToString();
        }

        private void PlayAnimations()
        {
            animations.Play();
            StartCoroutine(SetOverall());
        }

        private IEnumerator SetOverall()
        {
            yield return new WaitForSecondsRealtime(overallUpdatedelay);
            CoreModules.Core.Score.UpdateOverall(true);
        }

        [Button(ButtonSizes.Small)]
        void SetAnimations()
        {
            // Editor button: appends every child TextAnimation with zero delay, so repeated
            // presses add duplicates.
            foreach (TextAnimation animation in GetComponentsInChildren<TextAnimation>())
            {
                animations.animations.Add(new AnimationSequence.Animation(0f, animation));
            }
        }
    }
}
