using UnityEngine;

/// <summary>
/// The hero's sound. Instance is the played hero's, set when the hero is chosen.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    public AudioSource Source;

    public void StopPlaying()
    {
        Source.Stop();
    }
}
