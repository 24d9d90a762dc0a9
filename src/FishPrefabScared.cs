/*
 * Passes a trigger contact from the "Cacing" tag on to the parent fish's Run.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    public class FishPrefabScared : MonoBehaviour
    {

        public FishPrefab parent;

        private void OnTriggerEnter(Collider col)
        {
            if(col.CompareTag("Cacing"))
            {
                parent.Run();
            }
        }
    }
}
