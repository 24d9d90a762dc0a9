using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Spawns fish, tanks, the king jellyfish and the extra item over the stretch of ground around the
    /// egg, then over each new stretch that the worm travels into.
    /// </summary>
    public class SpawnManager : MonoBehaviour
    {
        public KingJellyfish kingJellyfish;
        public ExtraItem extraItem;

        /// <summary>
        /// Width of a stretch; spawned things leave play beyond 30 from the worm, so it stays at most
        /// 30.
        /// </summary>
        public float limit = 20;

        private int firstStretch;
        private int lastStretch;

        void Start()
        {
            Spawn(0);
        }

        void OnEnable()
        {
            UpdateManager.OnUpdate += UpdateFunc;
        }

        void OnDisable()
        {
            UpdateManager.OnUpdate -= UpdateFunc;
        }

        void UpdateFunc()
        {
            int stretch = Mathf.RoundToInt((CacingFaceView.Instance.transform.position.x - transform.position.x) / limit);

            if(stretch > lastStretch)
            {
                lastStretch = stretch;
                Spawn(stretch);
            }
            else if(stretch < firstStretch)
            {
                firstStretch = stretch;
                Spawn(stretch);
            }
        }

        private void Spawn(int stretch)
        {
            float pointX = transform.position.x + stretch * limit;

            Fish.Instance.InstantiateFish(pointX, limit);
            Tank.Instance.InstantiateTank(pointX, limit);
            kingJellyfish.Init(pointX, limit);
            extraItem.Init(pointX, limit);
        }
    }
}
