using UnityEngine;

/// <summary>
/// Asks the persistent AudioSystem to play this scene's track.
/// </summary>
public class CallAudio : MonoBehaviour
{
    public string soundTrack;

	void Start () 
	{
        // Find returns null if no AudioSystem object exists; then there is no track to play.
        GameObject audioObject = GameObject.Find("AudioSystem");
        AudioSystem audioSource = audioObject != null ? audioObject.GetComponent<AudioSystem>() : null;
        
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
