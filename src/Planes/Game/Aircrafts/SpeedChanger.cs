/*
 * Drives a button that cycles the game's Time.timeScale through configured speed tiers. Start
 * fills each tier's value from the custom config by index, drops tiers whose value is zero,
 * applies the first tier and hides the button. Each click advances the tier circularly, sets the
 * time scale and swaps the button sprite with a fade animation. Level start and unpause show the
 * button and pause hides it. Level finish or failure resets to the first tier and then hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Planes.CoreModules;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Planes.Game.Aircrafts
{
    public class SpeedChanger : MonoBehaviour
    {
        [Serializable]
        private class SpeedTier
        {
            /// <summary>
            /// Not serialized; Init writes it from Core.CustomConfig.SpeedTiers at start.
            /// </summary>
            private float value;
            [SerializeField] private Sprite graphic;

            public float Value
            {
                get { return value; }
                set { this.value = value; }
            }

            public Sprite Graphic { get { return graphic; } }
        }
        [SerializeField] private List<SpeedTier> speedTiers = new List<SpeedTier>();

        [SerializeField] private Image buttonImg;

        private Sprite CurrentImage
        {
            get { return speedTiers[currentTier].Graphic; }
        }

        private int currentTier;

        private Button button;

        private void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);

            var listener = gameObject.GetOrAddComponent<PauseListener>();
            listener.AddPauseAction(OnGamePaused);
        }

        private void OnEnable()
        {
            Core.Game.onLevelStarted += Show;
            Core.Game.onLevelFinished += HideAndReset;
            Core.Game.onLevelFailed += HideAndReset;
        }

        private void OnDisable()
        {   
            if (Core.Instance != null)
            {
                Core.Game.onLevelStarted -= Show;
                Core.Game.onLevelFinished -= HideAndReset;
                Core.Game.onLevelFailed -= HideAndReset;
            }
        }

        private void Start()
        {
            currentTier = 0;
            Init();
            
            // With fewer than two tiers there is nothing to switch, so the object is destroyed.
            // Destroy takes effect after this frame, so with one tier the speed and sprite below
            // are still applied. Zero tiers return early because indexing would fail.
            if (speedTiers.Count < 2)
            {
                Destroy(gameObject);
                if (speedTiers.Count == 0)
                    return;
            }
            SetCurrentGameSpeed();
            SetCurrentButtonImg();
            
            Hide();
        }

        private void Init()
        {
            for (int i = 0; i < speedTiers.Count; i++)
            {
                speedTiers[i].Value = Core.CustomConfig.SpeedTiers[i];
            }

            // Example: config values 1, 2 and 0 for three tiers leave two tiers, 1 and 2, so
            // clicks alternate the speed between normal and double.
            speedTiers.RemoveAll(x => Mathf.Approximately(x.Value, 0f));
        }

        private void OnClick()
        {
            IncrementTier();

            SetCurrentGameSpeed();

            UpdateButtonImg();
        }

        private void IncrementTier()
        {
            currentTier = GetNextItemIndex();
        }

        private void SetCurrentGameSpeed()
        {
            Time.timeScale = speedTiers[currentTier].Value;
        }

        private void UpdateButtonImg(bool animate = true)
        {
            if (animate)
            {
                // Fades the sprite out in 0.1 s and swaps it when the fade ends. It then fades
                // back in while scaling to 1.3, and settles at scale 1.
                DOTween.Sequence().Append(HideAnimation().OnComplete(SetCurrentButtonImg))
                    .Append(ShowAnimation());
            }
            else
            {
                SetCurrentButtonImg();
            }
        }

        private void SetCurrentButtonImg()
        {
            buttonImg.sprite = CurrentImage;
        }

        private void OnGamePaused(bool isGamePaused)
        {
            if (isGamePaused)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void Show()
        {
            button.interactable = true;
            ShowAnimation();
        }

        private void Hide()
        {
            button.interactable = false;

            HideAnimation();
        }

        private void HideAndReset()
        {
            currentTier = 0;
            SetCurrentGameSpeed();
            // Runs without animation so the sprite changes at once, before Hide fades it out.
            UpdateButtonImg(false);

            Hide();
        }

        private Sequence ShowAnimation()
        {
            return DOTween.Sequence().Append(buttonImg.DOFade(1f, 0.1f))
                .Join(buttonImg.rectTransform.DOScale(1.3f, 0.1f)).Append(buttonImg.rectTransform.DOScale(1f, 0.05f));
        }

        private Tweener HideAnimation()
        {
            return buttonImg.DOFade(0f, 0.1f);
        }


        private int GetNextItemIndex()
        {
            return CircularlyGetNextItemIndex(speedTiers, currentTier);
        }

        private static int CircularlyGetNextItemIndex<T>(List<T> list, int currentIdx)
        {
            // For three tiers the index goes 0, 1, 2 and back to 0; an empty list has no next
            // index and throws.
            if (list == null || list.Count <= 0)
            {
                throw new IndexOutOfRangeException();
            }

            if (currentIdx == list.Count - 1)
            {
                return 0;
            }

            return ++currentIdx;
        }
    }
}
