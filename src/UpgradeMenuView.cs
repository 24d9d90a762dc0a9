/*
 * Keeps the upgrade screen in step with the persisted fish count, the top score and three upgrade
 * levels. Each upgrade draws its bar as level over the cap from UpgradeMenuManager.upgradeNumbers.
 * Below the cap it also shows the price for the current level; at the cap its button is hidden and
 * a max marker shown.
 */
using DG.Tweening;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace CacingBesarAlaska
{
    public class UpgradeMenuView : MonoBehaviour
    {
		public Text fishesTxt;
		public Text topScoreTxt;
		public Text healthPriceTxt;
		public Text speedPriceTxt;
		public Text hungryPriceTxt;
		public GameObject healthMaxGmb;
		public GameObject speedMaxGmb;
		public GameObject hungryMaxGmb;
		public Transform barHealthTrans;
		public Transform barSpeedTrans;
		public Transform barHungryTrans;
		public Button healthBtn;
		public Button speedBtn;
		public Button hungryBtn;
		public Button mainkanBtn;
		public Button balikBtn;
		public Button tambahIkanBtn;

		/// <summary>
		/// Each subscription fires at once with the stored value and stops at the first disable;
		/// Start does not run again on re-enable.
		/// </summary>
		private void Start()
		{
			Persistence.fish.TakeUntilDisable(gameObject)
						.Subscribe(val => {
							fishesTxt.text = val.ToString();
						});

			Persistence.topScore.TakeUntilDisable(gameObject)
						.Subscribe(val => {
							topScoreTxt.text = val.ToString();
						});

			Persistence.health.TakeUntilDisable(gameObject)
						.Subscribe(val => {
							// With a cap of 5 and level 2, the bar is 0.4 wide and the text shows
							// prices[0, 2]; row 0, 1 or 2 selects health, speed or hungry.
							if (val < UpgradeMenuManager.Instance.upgradeNumbers[0]) {
								healthBtn.gameObject.SetActive(true);
								healthMaxGmb.SetActive(false);

								barHealthTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[0], 1, 1);

								healthPriceTxt.text = UpgradeMenuManager.Instance.prices[0, val].ToString();
							} else {
								// At or past the cap the bar is drawn at 1 or wider, and prices is
								// not read, so no column beyond the table is touched.
								barHealthTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[0], 1, 1);
								healthBtn.gameObject.SetActive(false);
								healthMaxGmb.SetActive(true);
							}
						});

			Persistence.speed.TakeUntilDisable(gameObject)
						.Subscribe(val => {
							if (val < UpgradeMenuManager.Instance.upgradeNumbers[1]) {
								speedBtn.gameObject.SetActive(true);
								speedMaxGmb.SetActive(false);

								barSpeedTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[1], 1, 1);

								speedPriceTxt.text = UpgradeMenuManager.Instance.prices[1, val].ToString();
							}
							else {
								barSpeedTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[1], 1, 1);
								speedBtn.gameObject.SetActive(false);
								speedMaxGmb.SetActive(true);
							}
						});

			Persistence.hungry.TakeUntilDisable(gameObject)
						.Subscribe(val => {
							if (val < UpgradeMenuManager.Instance.upgradeNumbers[2]) {
								hungryBtn.gameObject.SetActive(true);
								hungryMaxGmb.SetActive(false);

								barHungryTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[2], 1, 1);

								hungryPriceTxt.text = UpgradeMenuManager.Instance.prices[2, val].ToString();
							} else {
								barHungryTrans.localScale = new Vector3(val * 1f / UpgradeMenuManager.Instance.upgradeNumbers[2], 1, 1);
								hungryBtn.gameObject.SetActive(false);
								hungryMaxGmb.SetActive(true);
							}
						});
		}
		
    }
}
