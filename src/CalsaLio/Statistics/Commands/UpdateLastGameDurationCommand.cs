/*
 * Records the current game's end in unscaled time, which freezes LastGameDuration and keeps it
 * independent of Time.timeScale.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Statistics.Commands
{
    public class UpdateLastGameDurationCommand : HCommand
    {
        [Inject] private IGameplayStatistics gameplayStatistics = default;

        public override void Execute()
        {
            gameplayStatistics.LastGameEndTime = Time.unscaledTime;
        }
    }
}
