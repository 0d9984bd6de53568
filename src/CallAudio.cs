using UnityEngine;

/// <summary>
/// Asks the persistent AudioSystem to play this scene's track.
/// </summary>
public class CallAudio : MonoBehaviour
{
    public string soundTrack;

	void Start () 
	{
        // Find returns null if no AudioSystem object exists, so GetComponent would fail before the
        // null check runs.
        AudioSystem audioSource = GameObject.Find("AudioSystem").GetComponent<AudioSystem>();
        
        if (audioSource != null)
        {
            // Skips PlayTrack when the track is already playing, so music is not restarted on
            // reload.
            if (audioSource.state != soundTrack)
            {
                audioSource.PlayTrack(soundTrack);
            }
        }
	}
}
