using UnityEngine;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
	public class SplashScreen : MonoBehaviour
	{
		private bool isLogoEnd;
		private bool isLoadGame;
		
		[SerializeField]
		private string hidingTriggerName = "Hide"; 
		
		private void Awake()
		{
			StartCoroutine(OpenSplashScene());
			SceneManager.sceneLoaded += OnLoadScene;
		}
		
		private void Update()
		{
			if (isLogoEnd && isLoadGame)
				TryHideSplashScreen();
		}
		
		private System.Collections.IEnumerator OpenSplashScene()
		{
			yield return new WaitForSeconds(3f);
			isLogoEnd = true;
		}
		
		private void OnLoadScene(Scene scene, LoadSceneMode mode)
		{
			if (scene.name == "Gameplay")
				isLoadGame = true;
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
			SceneManager.sceneLoaded -= OnLoadScene;
		}
	}
}
