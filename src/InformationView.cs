/*
 * Only exposes one button as a field for other code to wire up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CacingBesarAlaska
{
    public class InformationView : MonoBehaviour
    {
		public Button maenlahBtn;
	}
}
