/*
 * Calls Snake.GetHit(40) whenever the worm's head or any body segment enters this trigger.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    public class KingJellyfishTrigger : MonoBehaviour
    {
        void OnTriggerEnter(Collider col)
        {
            if (col.CompareTag("Cacing") || col.CompareTag("Cacing Body"))
            {
                Snake.Instance.GetHit(40);
            }
        }
    }
}
