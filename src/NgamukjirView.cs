/*
 * Activates its object to play an animation; repeated Show calls do nothing until EndAnimation
 * clears the flag and hides it.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    public class NgamukjirView : MonoBehaviour
    {
        Animator anim;
        private bool isNgamuk = false;
        // Start is called before the first frame update
        void Awake()
        {
            anim = GetComponent<Animator>();
            anim.Play("Ngamukjir");
        }

        public void Show()
        {
            if (!isNgamuk)
            {
                isNgamuk = true;
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Must run when a showing ends, or Show stays blocked.
        /// </summary>
        void EndAnimation()
        {
            isNgamuk = false;
            gameObject.SetActive(false);
        }
    }
}
