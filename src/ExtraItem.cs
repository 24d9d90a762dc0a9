/*
 * A collectible bonus item that is reused instead of destroyed. Init gives an inactive item a
 * random type and position. While the item is enabled, UpdateFunc listens on
 * UpdateManager.OnUpdate and hides the item once it is more than 30 units from the worm's face.
 * The first trigger contact from the "Cacing" tag, while the snake is alive, passes the type to
 * Snake.GetExtraItem.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    public class ExtraItem : MonoBehaviour
    {

        public Sprite[] extraItemSpr;

        public SpriteRenderer sprRdr;
        public ParticleSystem particle;

        private Transform cacing;

        private int type;
        private bool isTaken;

        private void Awake()
        {
            cacing = CacingFaceView.Instance.transform;
        }

        public void Init(float pointX, float limit)
        {
            // Calling Init on an item that is already active does nothing, so an item on screen is
            // never re-rolled.
            if(!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
                sprRdr.gameObject.SetActive(true);
                particle.gameObject.SetActive(false);

                // The integer Random.Range excludes its upper bound, so type is 0, 1 or 2, and
                // extraItemSpr needs three sprites.
                type = Random.Range(0, 3);
                isTaken = false;

                // The x offset stays half a unit inside the limit. For example, limit 10 gives
                // pointX plus a value from -4.5 to 4.5.
                transform.position = new Vector3(pointX + Random.Range(limit / -2 + 0.5f, limit / 2 - 0.5f), Random.Range(-3.8f, -1.8f), transform.position.z);
                sprRdr.sprite = extraItemSpr[type];
            }
        }

        private void OnEnable()
        {
            UpdateManager.OnUpdate += UpdateFunc;
        }

        private void OnDisable()
        {
            UpdateManager.OnUpdate -= UpdateFunc;
        }

        private void UpdateFunc()
        {
            if (Mathf.Abs(transform.position.x - cacing.position.x) > 30)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter(Collider col)
        {
            if (col.CompareTag("Cacing"))
            {
                if(!Snake.Instance.isDead && !isTaken)
                {
                    // isTaken blocks repeated pickups. Only the sprite is hidden, so the object
                    // stays active while the particle plays, and the distance check hides it
                    // later.
                    isTaken = true;
                    particle.gameObject.SetActive(true);
                    particle.Play();
                    Snake.Instance.GetExtraItem(type);
                    sprRdr.gameObject.SetActive(false);
                }

            }
        }
    }
}
