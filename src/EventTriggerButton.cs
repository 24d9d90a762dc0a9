/*
 * Gives a UI element press feedback with DOTween. A press shrinks it to .7. Leaving while held
 * grows it back, and coming back while held shrinks it again. Releasing over it plays a scale
 * shake and the "Bubble" sound. isDown tracks an active press and isEnter tracks whether the
 * pointer is inside.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CacingBesarAlaska
{
    public class EventTriggerButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, IPointerEnterHandler
    {
        bool isDown;
        bool isEnter;

        public void OnPointerDown(PointerEventData data)
        {
            // The scale snaps to a known start value and running tweens are killed, so animations
            // never stack.
            transform.localScale = new Vector3(1, 1, 1);
            transform.DOKill();
            transform.DOScale(.7f, .3f);

            isDown = true;
            isEnter = true;
        }


        public void OnPointerExit(PointerEventData data)
        {
            if(isDown && isEnter)
            {
                transform.localScale = new Vector3(.7f, .7f, .7f);
                transform.DOKill();
                // Grows back to full size when the pointer leaves during a press.
                transform.DOScale(1, .3f);
            }
            isEnter = false;
        }


        public void OnPointerUp(PointerEventData data)
        {
            // A release counts only when the press began here and the pointer is still over the
            // element. Both flags are cleared in every case.
            if(isDown && isEnter)
            {
                transform.localScale = new Vector3(1, 1, 1);
                transform.DOKill();
                transform.DOShakeScale(.3f, .6f, 10, 90, true);
                AudioManager.Instance.PlaySfx("Bubble");
            }
            isDown = false;
            isEnter = false;
        }


        public void OnPointerEnter(PointerEventData data)
        {
            if(isDown)
            {
                transform.localScale = new Vector3(1, 1, 1);
                transform.DOKill();
                transform.DOScale(.7f, .3f);

                isEnter = true;
            }
        }
    }
}
