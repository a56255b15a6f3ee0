/*
 * Loads the Gameplay scene next to the others; on a restart the loaded one is unloaded first and
 * the command waits for that (retained) before loading it again.
 */
using System.Collections;
using CalsaLio.Strange;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
    public class LoadGameplayCommand : HCommand
    {
        private const string SCENE_NAME = "Gameplay";

        public override void Execute()
        {
            if (IsLoaded())
            {
                Retain();
                CoroutineManager.StartCoroutine(Reload());
            }
            else
            {
                SceneManager.LoadSceneAsync(SCENE_NAME, LoadSceneMode.Additive);
            }
        }

        private static bool IsLoaded()
        {
            return SceneManager.GetSceneByName(SCENE_NAME).isLoaded;
        }

        private IEnumerator Reload()
        {
            SceneManager.UnloadSceneAsync(SCENE_NAME);
            yield return new WaitUntil(() => !IsLoaded());
            SceneManager.LoadSceneAsync(SCENE_NAME, LoadSceneMode.Additive);
            Release();
        }
    }
}
