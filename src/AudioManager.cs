/*
 * Plays a sound effect chosen by name as a one-shot on the AudioSource that Awake finds on the
 * same object. One-shots can overlap, so a new sound does not cut off one that is still playing.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Plays the sound effects by name through one AudioSource.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public Sfx[] sfx;

        private AudioSource audioSource;

        private static AudioManager instance;
        public static AudioManager Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<AudioManager>();
                }

                return instance;
            }
        }


        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
        }


        public void PlaySfx(string name)
        {
            // This is a linear search: the first entry with a matching name is played, and a name
            // that matches nothing plays no sound.
            for(int i = 0; i < sfx.Length; i++)
            {
                if(sfx[i].name == name)
                {
                    audioSource.PlayOneShot(sfx[i].clip);
                    break;
                }
            }
        }
    }
}
