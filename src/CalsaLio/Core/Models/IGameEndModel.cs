/*
 * Ends a game with an optional reason and tracks deaths during gameplay.
 */
namespace CalsaLio.Core.Models
{
    public interface IGameEndModel
    {
        int DeathsDuringGameplayCount { get; set; }
        void TryEndGame(string reason = null);
    }
}
