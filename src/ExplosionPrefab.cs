/*
 * Plays a one-shot explosion animation. Explode activates the object, can move it, and starts a
 * coroutine. The coroutine shows seven sprites for 0.04 s each and then hides the object again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CacingBesarAlaska
{
    public class ExplosionPrefab : MonoBehaviour
    {

        public Sprite[] explosionSpr;

        private SpriteRenderer sprRen;

        private void Awake()
        {
            sprRen = GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// The value 9999 on either axis means "keep the current coordinate", so Explode(5) moves
        /// only x. The object must be active before StartCoroutine, because Unity will not start a
        /// coroutine on an inactive object.
        /// </summary>
        public void Explode(float pointX = 9999, float pointY = 9999)
        {
            gameObject.SetActive(true);
            transform.position = new Vector3(pointX == 9999 ? transform.position.x : pointX, pointY == 9999 ? transform.position.y : pointY, transform.position.z);
            StartCoroutine(ExplodeCor());
        }

        /// <summary>
        /// Needs at least seven sprites in explosionSpr. The whole animation lasts about 7 × 0.04 =
        /// 0.28 s.
        /// </summary>
        IEnumerator ExplodeCor()
        {
            sprRen.sprite = explosionSpr[0];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[1];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[2];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[3];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[4];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[5];

            yield return new WaitForSeconds(0.04f);

            sprRen.sprite = explosionSpr[6];

            yield return new WaitForSeconds(0.04f);

            gameObject.SetActive(false);
        }
    }
}
