/*
 * A serializable pair of a sound name and its clip that can be edited in the Inspector.
 */
using UnityEngine;
using UniRx;

namespace CacingBesarAlaska
{
    [System.Serializable]
    public class Sfx
    {
        public string name;
        public AudioClip clip;
    }
}
