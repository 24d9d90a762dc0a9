/*
 * Drives the in-game HUD and the end-of-run screen. Start binds the hunger bar, the health bar and
 * a combo label to the snake's reactive values, and a combo above 4 triggers the NgamukjirView
 * effect. ShowDeadMenu hides every result element. DeadMenuCor then reveals the six item counts
 * one by one and tallies their fish value. It updates the persisted top score and fish total, and
 * only then shows the buttons and calls GameMenuManager.ButtonFunction.
 */
using DG.Tweening;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace CacingBesarAlaska
{
	public class GameMenuView : MonoBehaviour
	{
		public NgamukjirView ngamukjirView;
		public GameObject liveMenuGmb;
		public GameObject deadMenuGmb;
		public GameObject itemsParentGmb;
		public GameObject topScoreGmb;
		public GameObject[] itemsGmb;
		public Button cobaLagiBtn;
		public Button bagusinCacingnyaBtn;
		public Button balikBtn;
		public Text[] itemsTxt;
		public Image laper1Img;
		public Image laper2Img;
		public Image laper3Img;
		public Text laper4Txt;
		public Text comboTxt;
		/// <summary>
		/// Handle of the running hide timer, kept so a new combo can cancel it and restart the
		/// countdown.
		/// </summary>
		private Coroutine stopComboCor;
		private bool isComboCor;
		public Transform barHungry;
		public Transform barHealth;
		
		private void Start()
		{
			comboTxt.gameObject.SetActive(false);

			// Hunger is used as the bar's x scale as is, while health is divided by healthMax:
			// health 30 of 60 gives 0.5. These subscriptions end when this object is disabled.
			Snake.Instance.hungry.TakeUntilDisable(gameObject)
					.Subscribe(hungry => {
						barHungry.localScale = new Vector3(hungry, barHungry.localScale.y, barHungry.localScale.z);
					});
			
			Snake.Instance.health.TakeUntilDisable(gameObject)
					.Subscribe(health => {
						barHealth.localScale = new Vector3(health * 1f / Snake.Instance.healthMax, barHealth.localScale.y, barHealth.localScale.z);
					});

			Snake.Instance.combo.TakeUntilDisable(gameObject)
					.Subscribe(val => {
						if (val > 1) {
							comboTxt.gameObject.SetActive(true);

							comboTxt.text = val.ToString() + " COMBRO";

							// Resetting the scale and killing any running tween first makes each
							// new combo replay the shrink from 1 to 0.7, instead of continuing a
							// half-finished one.
							comboTxt.transform.localScale = new Vector3(1, 1, 1);

							comboTxt.transform.DOKill();
							comboTxt.transform.DOScale(0.7f, 0.3f);

							// Only the latest timer survives, so the label hides 3 seconds after
							// the most recent combo above 1.
							if (stopComboCor != null) {
								StopCoroutine(stopComboCor);
							}
							stopComboCor = StartCoroutine(StopComboCor());

						}
						// Fires on every combo value above 4; NgamukjirView ignores repeats while
						// its animation is still showing.
						if (val > 4) {
							NgamukjirShow();
						}
					});
		}
		private IEnumerator StopComboCor()
		{
			yield return new WaitForSeconds(3);

			comboTxt.gameObject.SetActive(false);
		}

		public void ShowGameMenu()
		{
			liveMenuGmb.SetActive(true);
			deadMenuGmb.SetActive(false);
		}

		/// <summary>
		/// Hides every result element so DeadMenuCor can reveal them step by step; the count texts
		/// set here are overwritten again when that coroutine starts.
		/// </summary>
		public void ShowDeadMenu()
		{
			liveMenuGmb.SetActive(false);
			deadMenuGmb.SetActive(true);

			itemsParentGmb.SetActive(false);
			itemsGmb[0].SetActive(false);
			itemsGmb[1].SetActive(false);
			itemsGmb[2].SetActive(false);
			itemsGmb[3].SetActive(false);
			itemsGmb[4].SetActive(false);
			itemsGmb[5].SetActive(false);

			topScoreGmb.SetActive(false);

			cobaLagiBtn.gameObject.SetActive(false);
			bagusinCacingnyaBtn.gameObject.SetActive(false);
			balikBtn.gameObject.SetActive(false);

			itemsTxt[5].text = "0";
			itemsTxt[6].text = Persistence.fish.Value.ToString();

			StartCoroutine(DeadMenuCor());
		}

		public void NgamukjirShow()
		{
			ngamukjirView.Show();
			AudioManager.Instance.PlaySfx("Lightning");
		}

		/// <summary>
		/// Must be run with StartCoroutine. Snapshots each element's colour with alpha 1 and snaps
		/// them to red. It then blends back in five 0.1-second steps (t = 0.2, 0.4 … 1), ending on
		/// the snapshot colour after 0.5 seconds.
		/// </summary>
		public IEnumerator HungryEffect()
		{
			Color laper1Clr = new Color(laper1Img.color.r, laper1Img.color.g, laper1Img.color.b);
			Color laper2Clr = new Color(laper2Img.color.r, laper2Img.color.g, laper2Img.color.b);
			Color laper3Clr = new Color(laper3Img.color.r, laper3Img.color.g, laper3Img.color.b);
			Color laper4Clr = new Color(laper4Txt.color.r, laper4Txt.color.g, laper4Txt.color.b);

			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 0);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 0);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 0);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 0);

			yield return new WaitForSeconds(0.1f);
			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 0.2f);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 0.2f);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 0.2f);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 0.2f);

			yield return new WaitForSeconds(0.1f);
			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 0.4f);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 0.4f);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 0.4f);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 0.4f);

			yield return new WaitForSeconds(0.1f);
			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 0.6f);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 0.6f);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 0.6f);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 0.6f);

			yield return new WaitForSeconds(0.1f);
			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 0.8f);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 0.8f);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 0.8f);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 0.8f);

			yield return new WaitForSeconds(0.1f);
			laper1Img.color = Color.Lerp(Color.red, laper1Clr, 1);
			laper2Img.color = Color.Lerp(Color.red, laper2Clr, 1);
			laper3Img.color = Color.Lerp(Color.red, laper3Clr, 1);
			laper4Txt.color = Color.Lerp(Color.red, laper4Clr, 1);


		}
		/// <summary>
		/// Needs at least six entries in item and itemsGmb and eight in itemsTxt; text 6 shows the
		/// running fish total and text 7 the stored fish count.
		/// </summary>
		private IEnumerator DeadMenuCor()
		{
			int[] item = Snake.Instance.item;

			int totalFish = 0;

			itemsTxt[6].text = totalFish.ToString();
			itemsTxt[7].text = Persistence.fish.Value.ToString();

			yield return new WaitForSeconds(1);

			itemsParentGmb.SetActive(true);

			for (int a = 0; a < 6; a++) {
				yield return new WaitForSeconds(0.3f);

				itemsGmb[a].SetActive(true);
				itemsTxt[a].text = "0";

				// Non-zero counts roll up in truncated fifths: a count of 7 shows 1, 2, 4, 5, then
				// 7. Zero counts stay at 0 with no extra delay.
				if (item[a] > 0) {
					yield return new WaitForSeconds(0.1f);
					itemsTxt[a].text = ((int)(item[a] * 1f / 5)).ToString();

					yield return new WaitForSeconds(0.1f);
					itemsTxt[a].text = ((int)(item[a] * 2f / 5)).ToString();

					yield return new WaitForSeconds(0.1f);
					itemsTxt[a].text = ((int)(item[a] * 3f / 5)).ToString();

					yield return new WaitForSeconds(0.1f);
					itemsTxt[a].text = ((int)(item[a] * 4f / 5)).ToString();

					yield return new WaitForSeconds(0.1f);
					itemsTxt[a].text = item[a].ToString();

					// Each slot's fish is truncated to an int before it is added, so fractions are
					// dropped per slot, not on the total.
					totalFish += (int)(item[a] * GameMenuManager.Instance.itemFishValue[a]);

					itemsTxt[6].text = totalFish.ToString();
				}
			}

			// TOP SCORE
			if (totalFish > Persistence.topScore.Value) {
				// Only a strictly higher run replaces the stored top score and shows its badge; a
				// tie does not.
				Persistence.topScore.Value = totalFish;
				topScoreGmb.SetActive(true);
			}

			Persistence.fish.Value += totalFish;
			itemsTxt[7].text = Persistence.fish.Value.ToString();

			yield return new WaitForSeconds(1);

			cobaLagiBtn.gameObject.SetActive(true);
			bagusinCacingnyaBtn.gameObject.SetActive(true);
			balikBtn.gameObject.SetActive(true);

			GameMenuManager.Instance.ButtonFunction();
		}
	}
}
