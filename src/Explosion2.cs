using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Second explosion pool, for the shells that hit the worm.
    /// </summary>
    public class Explosion2 : Explosion
    {
        private static Explosion2 instance;
        public new static Explosion2 Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Explosion2>();
                }

                return instance;
            }
        }
    }
}
