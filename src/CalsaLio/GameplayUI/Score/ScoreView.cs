/*
 * Text view of a score; shown or hidden for each game state by the visibility config.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Score
{
    public class ScoreView : HText
    {
        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }
    }
}
