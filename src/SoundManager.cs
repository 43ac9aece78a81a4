/*
 * Plays one of three assigned clips through the AudioSource on this same GameObject. Each helper
 * stops current playback and resets pitch to 1 before playing its clip once.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip collision;
    public AudioClip winningSound;
    public AudioClip failSound;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void PlayCollisionAudio()
    {
        GetComponent<AudioSource>().Stop();
        // PlayOneShot plays at the source's current pitch, so a pitch left changed elsewhere would
        // alter this clip's speed.
        GetComponent<AudioSource>().pitch = 1;
        GetComponent<AudioSource>().PlayOneShot(collision);
    }

    private void PlayWinningAudio()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().pitch = 1;
        GetComponent<AudioSource>().PlayOneShot(winningSound);
    }

    private void PlayFailAudio()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().pitch = 1;
        GetComponent<AudioSource>().PlayOneShot(failSound);
    }
}
