/*
 * A pool of 50 tanks, created inactive as children in Start. InstantiateTank activates at most one
 * of them near pointX through TankPrefab.Init, and tanks go back to the pool by deactivating
 * themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

namespace CacingBesarAlaska
{
    public class Tank : MonoBehaviour
    {
        public Transform tankPrefab;

        private List<Transform> tanks = new List<Transform>();

        private static Tank instance;
        public static Tank Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Tank>();
                }

                return instance;
            }
        }


        void Start()
        {
            for(int i = 0; i < 50; i++)
            {
                Transform tank = Instantiate(tankPrefab, transform);
                tank.gameObject.SetActive(false);
                tanks.Add(tank);
            }
        }


        public void InstantiateTank(float pointX, float limit)
        {
            // Two random draws must pass. The first passes half the time, and the integer
            // Random.Range(0, 2) gives 0 or 1. So a tank spawns on about a quarter of calls, never
            // more than one at a time.
            if(Random.Range(0, 2) == 0)
            {
                for(int j = 0, jj = Random.Range(0, 2); j < jj; j++)
                {
                    // Takes the first inactive tank. If all 50 are active, nothing spawns.
                    for(int i = 0; i < 50; i++)
                    {
                        if(!tanks[i].gameObject.activeInHierarchy)
                        {
                            tanks[i].gameObject.SetActive(true);
                            tanks[i].GetComponent<TankPrefab>().Init(pointX, limit);
                            break;
                        }
                    }
                }
            }
        }
    }
}
