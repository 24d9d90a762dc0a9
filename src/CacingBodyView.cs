/*
 * One worm body segment. It switches between the body and tail sprites, and it drops faster and
 * faster while Falling is called each tick, until OnGround stops the fall and resets it.
 */
using UnityEngine;
using UniRx;

namespace CacingBesarAlaska
{
    public class CacingBodyView : MonoBehaviour
    {
        public Sprite body;
        public Sprite tail;

        public SpriteRenderer img;

        private float grav;

        private bool onGround = true;


        public void ChangeImage(string imageType)
        {
            // Any string other than "tail" shows the body sprite.
            img.sprite = imageType == "tail" ? tail : body;
        }


        public void Falling()
        {
            if(onGround)
            {
                onGround = false;
            }

            // The fall speed grows by .0005 on every call, so the distances add up. For example,
            // three calls drop .0005 + .001 + .0015 = .003 units.
            grav += 0.0005f;
            transform.position = new Vector3(transform.position.x, transform.position.y - grav, transform.position.z);
        }


        public void OnGround()
        {
            // Only the change from falling to grounded clears grav, so the next fall starts slowly
            // again.
            if(!onGround)
            {
                onGround = true;
                grav = 0;
            }
        }
    }
}
