/*
 * A pool of sand particle effects made of this object's children. SandSpread places the first
 * inactive child at a given x, plays its particle system and hides it again after one second.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace CacingBesarAlaska
{
    public class Sand : MonoBehaviour
    {

        private static Sand instance;

        private List<Transform> sands = new List<Transform>();

        private void Start()
        {
            // Children are collected once, so any added later are never used.
            for (int i = 0; i < transform.childCount; i++)
            {
                sands.Add(transform.GetChild(i));
            }
        }

        public void SandSpread(float pointX)
        {
            for (int i = 0; i < sands.Count; i++)
            {
                // The first inactive child is reused. If every child is active, the call does
                // nothing.
                if (!sands[i].gameObject.activeInHierarchy)
                {
                    sands[i].gameObject.SetActive(true);

                    sands[i].position = new Vector3(pointX , transform.position.y, transform.position.z);

                    sands[i].GetComponent<ParticleSystem>().Play();
                    // The tween moves to the position it already has, so it acts only as a
                    // one-second timer before hiding. The break right after it keeps i unchanged,
                    // so the callback hides the same child.
                    sands[i].DOLocalMoveX(sands[i].localPosition.x, 1f).OnComplete(() => sands[i].gameObject.SetActive(false));
                    break;
                }
            }
        }

        /// <summary>
        /// Lazy singleton: the first access searches the scene and later accesses reuse the cached
        /// result.
        /// </summary>
        public static Sand Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<Sand>();
                }
                return instance;
            }
        }
    }
}
