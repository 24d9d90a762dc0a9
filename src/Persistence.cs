/*
 * Keeps saved progress in five static reactive integers. Each is loaded from PlayerPrefs when the
 * class is first used and written back on every change. ResetData sets all five to zero, and the
 * subscriptions save those zeros as well. The instance is looked up in the scene only when
 * Instance is read.
 */
using UniRx;
using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Saved progress: the fish bank, the top score and the three upgrade levels, each read from
    /// PlayerPrefs and saved again whenever it changes.
    /// </summary>
    public class Persistence : MonoBehaviour
    {
        public static IntReactiveProperty fish = Load("fish");
        public static IntReactiveProperty topScore = Load("topScore");
        public static IntReactiveProperty health = Load("health");
        public static IntReactiveProperty speed = Load("speed");
        public static IntReactiveProperty hungry = Load("hungry");

        private static Persistence instance;
        public static Persistence Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Persistence>();
                }

                return instance;
            }
        }


        private static IntReactiveProperty Load(string key)
        {
            // A key that has never been saved reads as 0.
            IntReactiveProperty value = new IntReactiveProperty(PlayerPrefs.GetInt(key, 0));
            // In UniRx a ReactiveProperty sends its current value as soon as it is subscribed to,
            // so the loaded value is written back once straight away. The subscription is never
            // disposed.
            value.Subscribe(val => PlayerPrefs.SetInt(key, val));
            return value;
        }


        public void ResetData()
        {
            fish.Value = 0;
            topScore.Value = 0;
            health.Value = 0;
            speed.Value = 0;
            hungry.Value = 0;
        }
    }
}
