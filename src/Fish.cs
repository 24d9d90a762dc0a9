/*
 * A pool of 50 fish, built once in Start as inactive children. InstantiateFish reuses inactive
 * fish from the pool instead of creating new ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CacingBesarAlaska
{
    public class Fish : MonoBehaviour
    {

        public Transform fishPrefab;

        private static Fish instance;

        private List<Transform> fishes = new List<Transform>();

        private void Start()
        {
            for (int i = 0; i < 50; i++)
            {
                Transform _fish = Instantiate(fishPrefab, transform);
                _fish.gameObject.SetActive(false);
                fishes.Add(_fish);
            }
        }

        public void InstantiateFish(float pointX, float limit)
        {
            // Random.Range(1, 8) gives 1 to 7 fish per call.
            int _spawnCount = Random.Range(1, 8);

            for (int i = 0; i < _spawnCount; i++)
            {
                // Each fish takes the first inactive slot. If all 50 are active, that fish is
                // skipped without any error.
                for (int j = 0; j < 50; j++)
                {
                    if (!fishes[j].gameObject.activeInHierarchy)
                    {
                        fishes[j].gameObject.SetActive(true);
                        // Activate before Init so that OnEnable has subscribed and Init's
                        // coroutine is allowed to start.
                        fishes[j].GetComponent<FishPrefab>().Init(pointX, limit);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lazy singleton: the first access searches the scene and later accesses reuse the cached
        /// result.
        /// </summary>
        public static Fish Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<Fish>();
                }
                return instance;
            }
        }
    }
}
