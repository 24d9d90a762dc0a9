/*
 * One Unity Update that calls every OnUpdate subscriber each frame. The null check covers the case
 * of no subscribers.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    public class UpdateManager : MonoBehaviour
    {
        public delegate void UpdateDelegate();
        public static event UpdateDelegate OnUpdate;


        void Update()
        {
            if(OnUpdate != null)
            {
                OnUpdate();
            }
        }
    }
}
