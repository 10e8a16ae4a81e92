using UnityEngine;

/// <summary>
/// The menu's sounds, played through this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip btnSound;

    public void BtnSoundPlay(float volume)
    {
        GetComponent<AudioSource>().PlayOneShot(btnSound, volume);
    }
}
