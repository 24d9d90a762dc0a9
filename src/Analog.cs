/*
 * Turns pointer input on a joystick into two reactive axis values. A press is handled as a first
 * drag, each drag sets both axes from the pointer's offset from the joystick's centre, and release
 * sets both back to zero. Anything subscribed to analogX or analogY sees each new value as soon as
 * it is set.
 */
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CacingBesarAlaska
{
    /// <summary>
    /// On-screen joystick: the pointer's offset from the centre over the radius, kept within the unit
    /// circle; letting go returns it to 0.
    /// </summary>
    public class Analog : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public float radius = 100;

        public FloatReactiveProperty analogX = new FloatReactiveProperty(0);
        public FloatReactiveProperty analogY = new FloatReactiveProperty(0);

        private static Analog instance;
        public static Analog Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Analog>();
                }

                return instance;
            }
        }


        public void OnPointerDown(PointerEventData data)
        {
            OnDrag(data);
        }


        public void OnDrag(PointerEventData data)
        {
            // The offset is in the same units as radius. With radius 100, a pointer 50 right and
            // 200 up gives (0.5, 2); its length is about 2.06, so it is clamped to about (0.24,
            // 0.97).
            Vector3 offset = Vector3.ClampMagnitude(((Vector3)data.position - transform.position) / radius, 1);

            analogX.Value = offset.x;
            analogY.Value = offset.y;
        }


        public void OnPointerUp(PointerEventData data)
        {
            analogX.Value = 0;
            analogY.Value = 0;
        }
    }
}
