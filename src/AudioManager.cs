using UnityEngine;

/// <summary>
/// Menu sounds, kept for the whole session: plays the clip of the given name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioClip[] clips;
    private AudioSource source;

    private void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void playSFX(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
            {
                source.PlayOneShot(clip);
                return;
            }
        }
    }
}
