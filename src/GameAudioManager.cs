using UnityEngine;

/// <summary>
/// The game scene's music and sounds, played through this object's AudioSource.
/// </summary>
public class GameAudioManager : MonoBehaviour
{
    public AudioClip btnSound;

    public void SetSoundStatus(bool isPause)
    {
        if (isPause)
            GetComponent<AudioSource>().Pause();
        else
            GetComponent<AudioSource>().Play();
    }

    public void BtnSoundPlay()
    {
        GetComponent<AudioSource>().PlayOneShot(btnSound);
    }
}
