/*
 * Leaderboard button type; its mediator handles clicks.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI.Leaderboards
{
    public class LeaderboardButton : HButton
    {
    }
}
