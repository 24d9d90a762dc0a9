/*
 * A pooled tank shell. Init launches it from a tank, and while it is enabled each UpdateManager
 * tick checks whether it has dropped to ground height. Touching the worm's head or body instead
 * makes it explode where it is and deal 20 damage. In every case it deactivates, which returns it
 * to the TankBullet pool.
 */
using UnityEngine;
using UniRx;

namespace CacingBesarAlaska
{
    public class TankBulletPrefab : MonoBehaviour
    {
        private Transform cacing;
        private Rigidbody rb;

        void Awake()
        {
            cacing = CacingFaceView.Instance.transform;
            rb = GetComponent<Rigidbody>();
        }


        public void Init(float pointX, float turn)
        {
            // Starts .8 units ahead of the tank on the side given by turn, at local height .6.
            transform.position = new Vector3(pointX + (0.8f * turn), transform.position.y, transform.position.z);
            transform.localPosition = new Vector3(transform.localPosition.x, .6f, transform.localPosition.z);

            // Clears the velocity so motion left from an earlier use does not carry over.
            rb.velocity = new Vector3(0, 0, 0);
            // Pushes the shell 800 to 1200 units of force toward turn, plus 100 upward.
            rb.AddForce(Random.Range(800f, 1200f) * turn, 100, 0);
        }


        void OnEnable()
        {
            // The shell listens for ticks only while enabled, so pooled shells cost nothing per
            // frame.
            UpdateManager.OnUpdate += UpdateFunc;
        }

        void OnDisable()
        {
            UpdateManager.OnUpdate -= UpdateFunc;
        }

        void UpdateFunc()
        {
            // Reaching a y of .1 or less counts as hitting the ground.
            if(transform.position.y <= .1f)
            {
                Explosion.Instance.Explode(transform.position.x);
                EarthquakeManager.Instance.Shake(0.4f);
                AudioManager.Instance.PlaySfx("Explosion Hit");

                gameObject.SetActive(false);
            }
        }


        void OnTriggerEnter(Collider col)
        {
            // Both the head tag and the body tag count as a hit on the worm.
            if(col.CompareTag("Cacing") || col.CompareTag("Cacing Body"))
            {
                Explosion2.Instance.Explode(transform.position.x, transform.position.y);
                EarthquakeManager.Instance.Shake(.4f);
                Snake.Instance.GetHit(20);
                AudioManager.Instance.PlaySfx("Explosion Hit");

                gameObject.SetActive(false);
            }
        }
    }
}
