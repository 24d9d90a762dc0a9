/*
 * Runs a boss enemy that stays hidden until Init activates it at a random spot near a given x.
 * While it is active, UpdateFunc drifts it sideways each update tick, and two self-restarting
 * coroutines run: one loops the tentacle frames, the other runs a repeating electric strike.
 * OnEnable and OnDisable tie its update subscription and coroutines to the object's active state,
 * so hiding it stops everything. Hits from objects tagged "Cacing" lower health, and the third hit
 * hides it and calls Snake.Instance.AddItemCount(4).
 */
using System.Collections;
using UnityEngine;

namespace CacingBesarAlaska
{
    public class KingJellyfish : MonoBehaviour
    {
        public SpriteRenderer bodySprRen, tentaclesSprRen;
        /// <summary>
        /// Cached in Awake from CacingFaceView.Instance, so that instance must be reachable before
        /// this object wakes. UpdateFunc uses it for the despawn distance.
        /// </summary>
        private Transform cacing;
        public Sprite[] bodySpr, tentaclesSpr;
        private int tentaclesCounter;
        /// <summary>
        /// turn holds its sign between spawns, because Init only flips it and never resets it.
        /// </summary>
        private float turn = 1, speed;
        private const int defaultHealth = 3;
        private int health = defaultHealth;
        private Coroutine tentaclesCor;

        public SpriteRenderer Electric1SprRen, Electric2SprRen;
        public Sprite[] Electric1Spr, Electric2Spr;
        public GameObject trigger;

        private Coroutine electricCor;

        private static KingJellyfish instance;
        public static KingJellyfish Instance
        {
            get
            {
                // Finds the scene object on first access and caches it for later calls.
                if (!instance)
                    instance = FindObjectOfType<KingJellyfish>();
                return instance;
            }
        }

        private void Awake()
        {
            cacing = CacingFaceView.Instance.transform;
        }

        private void Start()
        {
            // Start runs only once, so the object begins hidden and later waits for Init.
            gameObject.SetActive(false);
        }
        public void Init(float pointX, float limit)
        {
            // A call made while it is already active does nothing, so a live boss is never reset
            // or moved.
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);

                health = defaultHealth;

                bodySprRen.sprite = bodySpr[0];
                tentaclesSprRen.sprite = tentaclesSpr[0];

                if (Random.Range(0, 2) == 0)
                    turn *= -1;

                // Gives ±0.01 units per update tick, moving right when turn is 1 and left when it
                // is -1.
                speed = 0.5f * turn / 50;

                // The x scale is the opposite sign of turn, which mirrors the sprites to match the
                // drift direction.
                transform.localScale = new Vector3(turn * -1, 1, 1);
                // For example, pointX 10 and limit 6 place it at an x between 7 and 13.
                transform.position = new Vector3(pointX + Random.Range(limit / -2, limit / 2), transform.position.y, transform.position.z);

                tentaclesCor = StartCoroutine(TentaclesCor());
                electricCor = StartCoroutine(ElectricCor());
            }
        }

        private void OnEnable()
        {
            UpdateManager.OnUpdate += UpdateFunc;
        }

        private void OnDisable()
        {
            // The coroutine fields always hold the latest handle, because each coroutine stores
            // its own restart there, so stopping them here ends both loops.
            UpdateManager.OnUpdate -= UpdateFunc;

            if (tentaclesCor != null)
                StopCoroutine(tentaclesCor);
            if (electricCor != null)
                StopCoroutine(electricCor);
        }

        private void UpdateFunc()
        {
            transform.Translate(speed, 0f, 0f);

            // Leaving 30 units of horizontal distance from the cacing transform hides it. The
            // strike visuals and trigger are switched off first so they are not left on screen.
            if (Mathf.Abs(transform.position.x - cacing.position.x) > 30)
            {
                Electric1SprRen.gameObject.SetActive(false);
                Electric2SprRen.gameObject.SetActive(false);
                trigger.SetActive(false);
                gameObject.SetActive(false);
            }
        }

        IEnumerator TentaclesCor()
        {
            yield return new WaitForSeconds(0.2f);
            // The counter steps 0, 1, 2, 0 every 0.2 s. It is not reset by Init.
            tentaclesCounter++;

            if (tentaclesCounter > 2)
                tentaclesCounter = 0;

            tentaclesSprRen.sprite = tentaclesSpr[tentaclesCounter];

            tentaclesCor = StartCoroutine(TentaclesCor());
        }

        private void OnTriggerEnter(Collider col)
        {
            // Hits are ignored while Snake reports it is dead.
            if (col.CompareTag("Cacing") && !Snake.Instance.isDead)
            {
                health--;
                // Health starts at 3, so the first hit shows bodySpr[1], the second shows
                // bodySpr[2], and the third reaches 0.
                switch (health)
                {
                    case 3:
                        bodySprRen.sprite = bodySpr[0];
                        break;
                    case 2:
                        bodySprRen.sprite = bodySpr[1];
                        break;
                    case 1:
                        bodySprRen.sprite = bodySpr[2];
                        break;
                    case 0:
                        // As in UpdateFunc, the strike may be under way when it leaves play.
                        Electric1SprRen.gameObject.SetActive(false);
                        Electric2SprRen.gameObject.SetActive(false);
                        trigger.SetActive(false);
                        gameObject.SetActive(false);
                        Snake.Instance.AddItemCount(4);
                        break;
                }
            }
        }

        IEnumerator ElectricCor()
        {
            yield return new WaitForSeconds(4);

            Electric1SprRen.gameObject.SetActive(true);
            // Nine two-frame flickers take about 1.08 s, so a strike lands roughly 5.1 s after the
            // cycle starts.
            for (int i = 0; i < 9; i++)
            {
                Electric1SprRen.sprite = Electric1Spr[0];
                yield return new WaitForSeconds(0.06f);
                Electric1SprRen.sprite = Electric1Spr[1];
                yield return new WaitForSeconds(0.06f);
            }

            Electric2SprRen.gameObject.SetActive(true);

            Electric1SprRen.sprite = Electric1Spr[0];
            Electric2SprRen.sprite = Electric2Spr[0];
            yield return new WaitForSeconds(0.04f);
            Electric1SprRen.sprite = Electric1Spr[1];
            Electric2SprRen.sprite = Electric2Spr[1];

            Explosion.Instance.Explode(transform.position.x);

            // The trigger object is active for about 0.16 s, covering the four 0.04 s frames that
            // follow.
            trigger.SetActive(true);

            Sand.Instance.SandSpread(transform.position.x);

            EarthquakeManager.Instance.Shake(0.5f);

            AudioManager.Instance.PlaySfx("Lightning");

            yield return new WaitForSeconds(0.04f);
            Electric1SprRen.sprite = Electric1Spr[0];
            Electric2SprRen.sprite = Electric2Spr[2];
            yield return new WaitForSeconds(0.04f);
            Electric1SprRen.sprite = Electric1Spr[1];
            Electric2SprRen.sprite = Electric2Spr[3];
            yield return new WaitForSeconds(0.04f);
            Electric1SprRen.sprite = Electric1Spr[0];
            Electric2SprRen.sprite = Electric2Spr[4];
            yield return new WaitForSeconds(0.04f);
            Electric1SprRen.sprite = Electric1Spr[1];
            Electric1SprRen.gameObject.SetActive(false);
            Electric2SprRen.gameObject.SetActive(false);

            trigger.SetActive(false);

            electricCor = StartCoroutine(ElectricCor());
        }
    }
}
