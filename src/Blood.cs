using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CacingBesarAlaska
{
    public class Blood : MonoBehaviour
    {

        private static Blood instance;

        private List<Transform> bloods = new List<Transform>();

        private void Start()
        {
            // Pool is the fixed set of child particle objects present at Start.
            for (int i = 0; i < transform.childCount; i++)
            {
                bloods.Add(transform.GetChild(i));
            }
        }

        /// <summary>
        /// Uses the first inactive child and frees it again after a second. When all are busy, the
        /// call does nothing.
        /// </summary>
        public void bloodSpread(Transform point)
        {
            for (int i = 0; i < bloods.Count; i++)
            {
                if (!bloods[i].gameObject.activeInHierarchy)
                {
                    bloods[i].gameObject.SetActive(true);

                    bloods[i].position = point.position;

                    bloods[i].GetComponent<ParticleSystem>().Play();
                    StartCoroutine(FreeCor(bloods[i]));
                    break;
                }
            }
        }

        IEnumerator FreeCor(Transform blood)
        {
            yield return new WaitForSeconds(1);

            blood.gameObject.SetActive(false);
        }

        public static Blood Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<Blood>();
                }
                return instance;
            }
        }
    }
}
