/*
 * Jitters its object's local position for a set time, then puts it back at the position recorded
 * in Awake. Shake stops any shake still running before it starts a new one. Because of this, only
 * one coroutine ever moves the object, and the rest position is always the one taken in Awake, not
 * a point in the middle of a shake.
 */
using System.Collections;
using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Shakes the camera that it sits on, then puts it back where it was.
    /// </summary>
    public class EarthquakeManager : MonoBehaviour
    {
        private Vector3 originPosition;
        private Coroutine shakeCor;

        private static EarthquakeManager instance;
        public static EarthquakeManager Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<EarthquakeManager>();
                }

                return instance;
            }
        }


        void Awake()
        {
            originPosition = transform.localPosition;
        }


        /// <summary>
        /// A new shake replaces the one still running.
        /// </summary>
        public void Shake(float duration)
        {
            if(shakeCor != null)
            {
                StopCoroutine(shakeCor);
            }

            shakeCor = StartCoroutine(ShakeCor(duration));
        }


        IEnumerator ShakeCor(float duration)
        {
            // Each step moves the object up to 0.1 on x and y, then waits 0.04 s. A duration of 1
            // gives about 25 steps, and a duration of zero or less gives none.
            for(float time = 0; time < duration; time += .04f)
            {
                transform.localPosition = originPosition + new Vector3(Random.Range(-.1f, .1f), Random.Range(-.1f, .1f), 0);
                yield return new WaitForSeconds(.04f);
            }

            transform.localPosition = originPosition;
        }
    }
}
