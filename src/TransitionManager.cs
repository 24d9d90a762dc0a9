/*
 * A loading step. It waits two seconds after the scene starts, then loads the scene name stored
 * beforehand in the static nextScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UniRx;

namespace CacingBesarAlaska
{
	public class TransitionManager : MonoBehaviour
	{
		public static string nextScene = string.Empty;


		void Start()
		{
			StartCoroutine(TransitionCor());
		}


		IEnumerator TransitionCor()
		{
			yield return new WaitForSeconds(2f);

			SceneManager.LoadScene(nextScene);
		}
	}
}
