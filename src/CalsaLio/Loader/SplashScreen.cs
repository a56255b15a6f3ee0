/*
 * Hides the splash screen once two flags are both set: a three-second timer started in Awake, and
 * the load of the scene named "Gameplay". Hiding fires the Animator trigger, or destroys the
 * object when no Animator is attached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
	public class SplashScreen : MonoBehaviour
	{
		private bool isLogoEnd;
		private bool isGameLoaded;
		
		[SerializeField]
		private string hidingTriggerName = "Hide"; 
		
		private void Awake()
		{
			StartCoroutine(WaitForLogoEnd());
			SceneManager.sceneLoaded += OnLoadScene;
		}
		
		private void Update()
		{
			if (isLogoEnd && isGameLoaded)
				TryHideSplashScreen();
		}
		
		private System.Collections.IEnumerator WaitForLogoEnd()
		{
			yield return new WaitForSeconds(3f);
			isLogoEnd = true;
		}
		
		private void OnLoadScene(Scene scene, LoadSceneMode mode)
		{
			if (scene.name == "Gameplay")
				isGameLoaded = true;
		}
		
		private void TryHideSplashScreen()
		{
			Hide();
		}
		
		private void Hide()
		{
			Animator animator = GetComponent<Animator>();
			if (animator != null)
				animator.SetTrigger(hidingTriggerName);
			else
				Destroy(gameObject);
		}
		
		private void OnDestroy()
		{
			// Removes the static sceneLoaded handler so it is not called on a destroyed object.
			SceneManager.sceneLoaded -= OnLoadScene;
		}
	}
}
