/*
 * A pool of 50 tank bullets, created inactive as children in Start. InstantiateTankBullet reuses
 * the first inactive bullet and launches it through TankBulletPrefab.Init. When all 50 are in
 * flight, the request is dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

namespace CacingBesarAlaska
{
    public class TankBullet : MonoBehaviour
    {
        public Transform tankBulletPrefab;

        private List<Transform> tankBullets = new List<Transform>();

        private static TankBullet instance;
        public static TankBullet Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<TankBullet>();
                }

                return instance;
            }
        }


        void Start()
        {
            // Start must run before the first request, because the pool list is empty until then.
            for(int i = 0; i < 50; i++)
            {
                Transform tankBullet = Instantiate(tankBulletPrefab, transform);
                tankBullet.gameObject.SetActive(false);
                tankBullets.Add(tankBullet);
            }
        }


        public void InstantiateTankBullet(float pointX, float turn)
        {
            for(int i = 0; i < 50; i++)
            {
                if(!tankBullets[i].gameObject.activeInHierarchy)
                {
                    tankBullets[i].gameObject.SetActive(true);
                    tankBullets[i].GetComponent<TankBulletPrefab>().Init(pointX, turn);
                    break;
                }
            }
        }
    }
}
