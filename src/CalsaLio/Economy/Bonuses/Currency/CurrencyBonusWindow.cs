/*
 * Plays the reward animation for a currency bonus. Build sets the amount text and a hidden
 * starting state. Showing the window then runs a coroutine that fades in, pops the amount and
 * icon, fires bursts of currency sprites from random points, and fades out. Every tween and wait
 * uses unscaled time, so the animation still runs when the time scale is zero. Events mark the
 * start, each burst and the end, and a mediator uses them for sounds and for closing. Build must
 * run before Show, because the animation reads the config that Build stores.
 */
using System.Collections;
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusWindow : Window
    {
        private Sprite currencySprite;
        private CurrencyBonusVisualsConfig animationParameters;
        private RectTransform windowTransform;

        [Header("Info fields")] 
        [SerializeField] private Graphic[] infoGraphics;
        [SerializeField] private Image infoIcon;
        [SerializeField] private Text amountField;

        [Header("Explosion")] 
        [SerializeField] private GameObject explosionEffectPrefab;
        [SerializeField] private Image explosionObjectPrefab;

        public event UnityAction OnFinishAnimation;
        public event UnityAction OnStartAnimation;
        public event UnityAction OnExplode;

        /// <summary>
        /// Caches the RectTransform that explosions are parented to and whose size places them.
        /// </summary>
        protected override void Awake() => 
            windowTransform = GetComponent<RectTransform>();

        public void Build(int amount, Sprite currencySprite, CurrencyBonusVisualsConfig animationParameters)
        {
            this.currencySprite = currencySprite;
            this.animationParameters = animationParameters;

            SetViewToStartingState(amount);
        }

        /// <summary>
        /// No built-in show animation is used; Animate controls all visibility itself.
        /// </summary>
        protected override IWindowAnimation GetAnimation() => 
            new EmptyWindowAnimation();

        protected override void OnShow() => 
            StartCoroutine(Animate());

        private void SetViewToStartingState(int amount)
        {
            // The window starts transparent, with the icon and text scaled to zero, so nothing is
            // visible until the animation runs.
            CanvasGroup.alpha = 0f;
            
            infoIcon.transform.localScale = Vector3.zero;
            
            // For an amount of 120 this reads "+120".
            amountField.text = $"+{amount:0}";
            amountField.transform.localScale = Vector3.zero;
        }

        private IEnumerator Animate()
        {
            // Each step waits for the previous one, so the text pops only after the fade-in ends.
            yield return AnimateFade(1f);
            
            OnStartAnimation.Dispatch();
            
            yield return AnimateText();
            
            yield return AnimateExplosion();
            
            yield return AnimateFade(0f);
            
            OnFinishAnimation.Dispatch();
        }

        private IEnumerator AnimateFade(float fadeValue)
        {
            // SetUpdate(true) makes the tween use unscaled time, which matches the realtime wait
            // that follows.
            CanvasGroup.DOFade(fadeValue, animationParameters.fadeTime).SetUpdate(true);
            yield return new WaitForSecondsRealtime(animationParameters.fadeTime);
        }

        private IEnumerator AnimateText()
        {
            // The coroutine waits only for the scale-in, while the appended fade runs later. With
            // the defaults, scale-in ends at 1 s and explosions begin then, and the info fades
            // from 3 s to 3.33 s, while the bursts are already running.
            var sequence = DOTween.Sequence();

            sequence.Append(
                amountField.transform
                    .DOScale(Vector3.one, animationParameters.infoFadeInDuration)
                    .SetEase(Ease.OutBack)
            );
            
            sequence.Join(
                infoIcon.transform
                    .DOScale(Vector3.one, animationParameters.infoFadeInDuration)
                    .SetEase(Ease.OutBack)
            );
            
            // Indexes infoGraphics[0], so the array needs at least one element.
            sequence.Append(
                infoGraphics[0]
                    .DOFade(0f, animationParameters.fadeTime)
                    .SetDelay(animationParameters.infoShowDuration)
            );
            
            foreach (var graphic in infoGraphics)
                sequence.Join(
                    graphic
                        .DOFade(0f, animationParameters.fadeTime)
                        .SetDelay(animationParameters.infoShowDuration)
                );

            sequence.SetUpdate(true);
            sequence.Play();
            
            yield return new WaitForSecondsRealtime(animationParameters.infoFadeInDuration);
        }

        private IEnumerator AnimateExplosion()
        {
            // If the drawn count is zero or less, no burst fires and the fade-out follows at once.
            var explosionsLeft = animationParameters.explosionsCount.GetRandomValue();
            
            while (explosionsLeft > 0)
            {
                OnExplode.Dispatch();
                MakeSingleExplosion();
                
                explosionsLeft--;
                // The wait follows every burst, including the last, before the fade-out starts.
                yield return new WaitForSecondsRealtime(animationParameters.delaysBetweenExplosions.GetRandomValue());
            }
        }

        private void MakeSingleExplosion()
        {
            var radius = animationParameters.explosionsRadius.GetRandomValue();
            var objectsCount = animationParameters.objectsPerExplosion.GetRandomValue();

            var center = GetExplosionCenter();

            SpawnExplosionEffect(center);

            for (var i = 0; i < objectsCount; i++)
            {
                var explosionObject = SpawnExplosionObject(center);
                AnimateExplosionObject(explosionObject, radius);
            }
        }

        private Vector3 GetExplosionCenter()
        {
            // Centres fall in the middle half of the window. For a window 1080 wide, stepX is 270,
            // so x lies between -270 and 270 around the local origin.
            var stepX = windowTransform.rect.width / 4f;
            var stepY = windowTransform.rect.height / 4f;
            
            return new Vector3(Random.Range(-stepX, stepX), Random.Range(-stepY, stepY), 0f);
        }

        private void SpawnExplosionEffect(Vector3 spawnPoint)
        {
            // Parented to the window, so the effect fades with the window's CanvasGroup.
            var explosionEffectObject = Instantiate(explosionEffectPrefab, windowTransform);
            var explosionEffectTransform = explosionEffectObject.GetComponent<RectTransform>();

            explosionEffectTransform.localPosition = spawnPoint;
        }
        
        private GameObject SpawnExplosionObject(Vector3 spawnPoint)
        {
            var explosionObject = Instantiate(explosionObjectPrefab, windowTransform);
            // Each flying object uses the currency sprite passed to Build.
            explosionObject.sprite = currencySprite;
            
            var explosionTransform = explosionObject.GetComponent<RectTransform>();

            explosionTransform.localPosition = spawnPoint;

            return explosionObject.gameObject;
        }

        private void AnimateExplosionObject(GameObject explosionObject, float radius)
        {
            var endPoint = GetPointInCircle(radius);
            var duration = animationParameters.explosionDuration.GetRandomValue();
            
            // The move takes 20% of duration. The fade then waits the full duration and lasts 10%
            // of it. For a duration of 1 s, that is 0.2 s of movement, a 1 s hold and a 0.1 s
            // fade.
            var sequence = DOTween.Sequence();
            
            sequence.Append(
                explosionObject
                    .GetComponent<RectTransform>()
                    .DOBlendableLocalMoveBy(endPoint, duration * 0.2f)
            );
            
            sequence.Append(
                explosionObject
                    .GetComponent<Image>()
                    .DOFade(0f, duration * 0.1f)
                    .SetDelay(duration)
            );
            
            sequence.SetUpdate(true);
        }

        private Vector3 GetPointInCircle(float radius)
        {
            var t = Mathf.Deg2Rad * Random.Range(0f,360f);
            // The radius is drawn uniformly, so points gather toward the centre instead of
            // covering the disc evenly.
            var r = Random.Range(0f,radius);
            var x = r * Mathf.Cos(t);
            var y = r * Mathf.Sin(t);

            return new Vector3(x, y, 0f);
        }
    }
}
