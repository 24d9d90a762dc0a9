/*
 * Switches the main menu among three panels, keeping exactly one active: the main panel, the
 * credit panel and the ulangData panel. The buttons are only exposed as fields; nothing here
 * subscribes to them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CacingBesarAlaska
{
	public class MainMenuView : MonoBehaviour
	{
		public Button mainkanBtn;
		public Button keluarBtn;
		public Button facebookBtn;
		public Button rateBtn;
		public Button creditBtn;
		public Button ulangDataBtn;
		public Button backCreditBtn;
		public Button ulangDataIyaBtn;
		public Button ulangDataKagaBtn;
		public GameObject mainGmb;
		public GameObject creditGmb;
		public GameObject ulangDataGmb;

		// Start is called before the first frame update
		void Start()
		{
			// Opens on the main panel whatever the scene left active.
			ShowMain();
		}

		public void ShowMain()
		{
			mainGmb.SetActive(true);
			creditGmb.SetActive(false);
			ulangDataGmb.SetActive(false);
		}

		public void ShowCredit()
		{
			mainGmb.SetActive(false);
			creditGmb.SetActive(true);
			ulangDataGmb.SetActive(false);
		}

		public void ShowUlangData()
		{
			mainGmb.SetActive(false);
			creditGmb.SetActive(false);
			ulangDataGmb.SetActive(true);
		}
	}
}
