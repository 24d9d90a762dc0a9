using System.Collections.Generic;
using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Pool of 20 explosions reused by toggling active state.
    /// </summary>
    public class Explosion : MonoBehaviour
    {
        public Transform explosionPrefab;

        private List<Transform> explosions = new List<Transform>();

        private static Explosion instance;
        public static Explosion Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Explosion>();
                }

                return instance;
            }
        }


        void Start()
        {
            for(int i = 0; i < 20; i++)
            {
                Transform explosion = Instantiate(explosionPrefab, transform);
                explosion.gameObject.SetActive(false);
                explosions.Add(explosion);
            }
        }


        /// <summary>
        /// Sets off the first free explosion; 9999 keeps its own position on that axis. When all 20
        /// are active nothing explodes.
        /// </summary>
        public void Explode(float pointX = 9999, float pointY = 9999)
        {
            for(int i = 0; i < 20; i++)
            {
                if(!explosions[i].gameObject.activeInHierarchy)
                {
                    explosions[i].GetComponent<ExplosionPrefab>().Explode(pointX, pointY);
                    break;
                }
            }
        }
    }
}
