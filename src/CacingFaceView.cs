/*
 * The worm's head. While the snake is alive, its trigger checks the other collider's tag, reports
 * the eat to Snake, tells the prey it was eaten, shakes through EarthquakeManager and plays a
 * short chewing face. Dead stops any chewing and shows the dead face. Other code reaches it
 * through Instance, which finds the object on first use and caches it.
 */
using UnityEngine;
using System.Collections;
using UniRx;

namespace CacingBesarAlaska
{
	public class CacingFaceView : MonoBehaviour
	{
		public Sprite[] face;
		/// <summary>
		/// Holds the chew animation that is running. Each new eat stops it first, so the frames
		/// always restart from the first one.
		/// </summary>
		private Coroutine eatCor;

		public SpriteRenderer spriteRenderer;


		private static CacingFaceView instance;
		public static CacingFaceView Instance
		{
			get
			{
				if(!instance)
				{
					instance = FindObjectOfType<CacingFaceView>();
				}

				return instance;
			}
		}


		void OnTriggerEnter(Collider col)
		{
			// Nothing is eaten after the snake has died.
			if(!Snake.Instance.isDead)
			{
				if(col.CompareTag("Fish"))
				{
					if(eatCor != null)
					{
						StopCoroutine(eatCor);
					}

					Snake.Instance.Eat(col.transform, "Fish");
					// A fish reports its own shake duration through Eaten. A tank uses a fixed .3.
					float earthquakeDuration = col.GetComponent<FishPrefab>().Eaten();

					eatCor = StartCoroutine(EatCor());
					EarthquakeManager.Instance.Shake(earthquakeDuration);
				}

				else if(col.CompareTag("Tank"))
				{
					if(eatCor != null)
					{
						StopCoroutine(eatCor);
					}

					Snake.Instance.Eat(col.transform, "Tank");
					col.GetComponent<TankPrefab>().Eaten();

					eatCor = StartCoroutine(EatCor());
					EarthquakeManager.Instance.Shake(.3f);
				}

				else if(col.CompareTag("King Jellyfish"))
				{
					if(eatCor != null)
					{
						StopCoroutine(eatCor);
					}

					// A King Jellyfish counts as an eat but gets no Eaten call and no shake.
					Snake.Instance.Eat(col.transform, "King Jellyfish");

					eatCor = StartCoroutine(EatCor());
				}

				else if(col.CompareTag("Boat"))
				{
					if(eatCor != null)
					{
						StopCoroutine(eatCor);
					}

					// A Boat only plays the chew face. Snake is not told and its size and hunger
					// stay as they were.
					eatCor = StartCoroutine(EatCor());
				}
			}
		}


		IEnumerator EatCor()
		{
			// face[0] is the resting face, 1 to 4 are the chew frames and 5 is the dead face, so
			// at least six sprites are needed. One chew lasts about .32 s.
			spriteRenderer.sprite = face[1];
			yield return new WaitForSeconds(.04f);
			spriteRenderer.sprite = face[2];
			yield return new WaitForSeconds(.04f);
			spriteRenderer.sprite = face[3];
			yield return new WaitForSeconds(.08f);
			spriteRenderer.sprite = face[4];
			yield return new WaitForSeconds(.16f);
			spriteRenderer.sprite = face[0];
		}


		public void Dead()
		{
			if(eatCor != null)
			{
				StopCoroutine(eatCor);
			}

			spriteRenderer.sprite = face[5];
		}
	}
}
