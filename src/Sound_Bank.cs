/*
 * Keeps one shared sound bank. The first instance registers itself in the static instance field
 * and keeps its own AudioSource in a static slot that PlayMusic plays through. Every frame it
 * applies the static Mute flag to the volumes of its three AudioSource arrays.
 */
using UnityEngine;


public class Sound_Bank : MonoBehaviour
{
    public static bool Mute = false;
    public AudioSource[] Sounds_Player_SFX;
    public AudioSource[] Sounds_Boss_SFX;
    public AudioSource[] Sounds_BGM;
    /// <summary>
    /// Set only in Start of the registered instance, so until then PlayMusic does nothing.
    /// </summary>
    static AudioSource theSFX;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // A duplicate leaves the first bank's source in place.
            return;
        }
        theSFX = GetComponent<AudioSource>(); 
    }

    void Update()
    {
        // Runs every frame, so volumes set elsewhere on these sources are overwritten, and
        // toggling Mute takes effect on the next frame.
        Muted();
    }

    private void Muted()
    {
        if(Mute == true)
        {
            for (int i = 0; i < Sounds_Player_SFX.Length; i++)
            {
                Sounds_Player_SFX[i].volume = 0;
            }

            for (int i = 0; i < Sounds_Boss_SFX.Length; i++)
            {
                Sounds_Boss_SFX[i].volume = 0;
            }

            for (int i = 0; i < Sounds_BGM.Length; i++)
            {
                Sounds_BGM[i].volume = 0;
            }
        }
        else
        {
            // Unmuted levels are fixed: music at 0.6, player and boss effects at 1.
            for (int i = 0; i < Sounds_BGM.Length; i++)
            {
                Sounds_BGM[i].volume = 0.6f;
            }

            for (int i = 0; i < Sounds_Player_SFX.Length; i++)
            {
                Sounds_Player_SFX[i].volume = 1f;
            }

            for (int i = 0; i < Sounds_Boss_SFX.Length; i++)
            {
                Sounds_Boss_SFX[i].volume = 1f;
            }
        }
    }

    public static void PlayMusic(AudioClip clip, float volume = 1.0f)
    {
        if(theSFX != null)
        {
            // PlayOneShot layers the clip over whatever the source is playing; volume scales that
            // shot, so 0.5 plays it at half the source's volume.
            theSFX.PlayOneShot(clip, volume);
        }
    }

    //place the set reference for the Instance so it can work generally fine
    public static Sound_Bank instance = null;
}
