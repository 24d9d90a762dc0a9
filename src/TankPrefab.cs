/*
 * A pooled tank. Tank activates it and calls Init, which places it near a spawn point and starts a
 * firing loop. While enabled it turns to face the worm's head and deactivates once more than 30
 * units away horizontally. Each round of the loop waits 1 to 2 s, fires through TankBullet,
 * shakes, plays a seven-frame smoke puff and starts over. Eaten counts the pickup, explodes and
 * deactivates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace CacingBesarAlaska
{
    public class TankPrefab : MonoBehaviour
    {
        private Transform cacing;
        private Coroutine fireCor;

        public SpriteRenderer smokeSprRen;
        public Sprite[] smokeSpr;

        /// <summary>
        /// +1 when the head is at greater x and -1 when it is at smaller x. It keeps its value from
        /// the object's last time out of the pool.
        /// </summary>
        private float turn = -1f;


        void Awake()
        {
            cacing = CacingFaceView.Instance.transform;
        }


        public void Init(float pointX, float limit)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, .4f, 0);
            // The offset ranges from -limit/2 to limit/2. With pointX 20 and limit 10, x lands
            // between 15 and 25.
            transform.position = new Vector3(pointX + Random.Range(limit / 2f - limit, limit / 2f), transform.position.y, transform.position.z);
            // The x scale is always -turn, so the sprite mirrors whenever turn flips.
            transform.localScale = new Vector3(turn * -1, 1, 1);

            smokeSprRen.gameObject.SetActive(false);

            fireCor = StartCoroutine(FireCor());
        }


        void OnEnable()
        {
            UpdateManager.OnUpdate += UpdateFunc;
        }

        void OnDisable()
        {
            UpdateManager.OnUpdate -= UpdateFunc;

            // Stops firing when the tank is pooled. fireCor always holds the latest round because
            // each round starts the next.
            if(fireCor != null)
            {
                StopCoroutine(fireCor);
            }
        }

        void UpdateFunc()
        {
            // Flips only when the head crosses to the other side, which avoids redundant scale
            // writes.
            if(cacing.position.x < transform.position.x && turn == 1)
            {
                turn = -1;
                transform.localScale = new Vector3(turn * -1, 1, 1);
            }
            else if(cacing.position.x > transform.position.x && turn == -1)
            {
                turn = 1;
                transform.localScale = new Vector3(turn * -1, 1, 1);
            }


            if(Mathf.Abs(transform.position.x - cacing.position.x) > 30)
            {
                gameObject.SetActive(false);
            }
        }


        IEnumerator FireCor()
        {
            // Float arguments give a wait anywhere from 1 to 2 seconds.
            yield return new WaitForSeconds(Random.Range(1, 2f));

            TankBullet.Instance.InstantiateTankBullet(transform.position.x, turn);

            EarthquakeManager.Instance.Shake(.2f);

            smokeSprRen.gameObject.SetActive(true);

            // Seven frames of .04 s each last about .28 s, so smokeSpr needs at least seven
            // sprites.
            smokeSprRen.sprite = smokeSpr[0];
            AudioManager.Instance.PlaySfx("Explosion Strike");
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[1];
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[2];
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[3];
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[4];
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[5];
            yield return new WaitForSeconds(.04f);
            smokeSprRen.sprite = smokeSpr[6];
            yield return new WaitForSeconds(.04f);

            smokeSprRen.gameObject.SetActive(false);

            fireCor = StartCoroutine(FireCor());
        }


        public void Eaten()
        {
            // Eaten tanks count toward pickup slot 3.
            Snake.Instance.AddItemCount(3);
            Explosion.Instance.Explode(transform.position.x);
            AudioManager.Instance.PlaySfx("Explosion Hit");

            gameObject.SetActive(false);
        }
    }
}
