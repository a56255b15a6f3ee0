/*
 * Loads the GameplayUI scene next to the Core scene.
 */
using CalsaLio.Strange;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
    public class LoadGameplayUICommand : HCommand
    {
        private const string SCENE_NAME = "GameplayUI";

        public override void Execute()
        {
            SceneManager.LoadSceneAsync(SCENE_NAME, LoadSceneMode.Additive);
        }
    }
}
