/*
 * Shows the player's submitted best entry (avatar, nickname, score) above the profile views it
 * holds: nickname field, current avatar and the avatars window button.
 */
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Leaderboards.Implementation.Views
{
    public class LeaderboardWindow : Window
    {
        [SerializeField] private Text entryText;
        [SerializeField] private Image entryAvatar;
        [SerializeField] private string entryPattern = "1. {0}  {1}";
        [SerializeField] private string noEntryText = "No score yet";

        public void SetEntry(string nickname, int score, Sprite avatar)
        {
            entryText.text = string.Format(entryPattern, nickname, score);
            if (entryAvatar != null)
            {
                entryAvatar.sprite = avatar;
                entryAvatar.gameObject.SetActive(true);
            }
        }

        public void SetNoEntry()
        {
            entryText.text = noEntryText;
            if (entryAvatar != null)
            {
                entryAvatar.gameObject.SetActive(false);
            }
        }
    }
}
