/*
 * Plays background music from an object that survives scene loads. Awake keeps the object alive
 * across loads and caches the AudioSource that RequireComponent guarantees. PlayTrack maps a stage
 * name to one clip and one volume, records the name in state and restarts playback. CallAudio
 * compares state with its own track name before calling PlayTrack, so a scene asking for the track
 * already playing does not restart it. Update replays the MainMenu track when Space is pressed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSystem : MonoBehaviour
{
    private AudioSource audioSource;
    public string state;

    public AudioClip MainMenu;
    public AudioClip DreamWorld;
    public AudioClip Forest;
    public AudioClip DuckPond;
    public AudioClip CornField;
    public AudioClip VegPatch;
    public AudioClip FarmHouse;
    public AudioClip HenHouse;
    public AudioClip EskimoVillage;
    public AudioClip NorthPole;
    public AudioClip StreetParty;
    public AudioClip NewYearSkyline;

    void Awake()
    {
        // DontDestroyOnLoad runs in Awake so the music object and its playback carry over when the
        // next scene loads.
        DontDestroyOnLoad(gameObject);
        audioSource = GetComponent<AudioSource>();
    }
    
    
    public void PlayTrack(string stageType)
    {
        // This 0.8 is kept when stageType matches no case. In that case clip and state keep their
        // previous values, and Play restarts the current clip from its start.
        float volume = .8f;

        switch (stageType)
        {
            case "MainMenu":
                state = "MainMenu";
                audioSource.clip = MainMenu;
                volume = .8f;
                break;
            case "DreamWorld":
                state = "DreamWorld";
                audioSource.clip = DreamWorld;
                volume = .9f;
                break;
            case "Forest":
                state = "Forest";
                audioSource.clip = Forest;
                volume = .8f;
                break;
            case "DuckPond":
                state = "DuckPond";
                audioSource.clip = DuckPond;
                volume = .4f;                
                break;
            case "CornField":
                state = "CornField";
                audioSource.clip = CornField;
                volume = .9f;                
                break;
            case "VegPatch":
                state = "VegPatch";
                audioSource.clip = VegPatch;
                volume = 1;                
                break;
            case "FarmHouse":
                state = "FarmHouse";
                audioSource.clip = FarmHouse;
                volume = 1;                
                break;
            case "HenHouse":
                state = "HenHouse";
                audioSource.clip = HenHouse;
                volume = 1;                
                break;
            case "EskimoVillage":
                state = "EskimoVillage";
                audioSource.clip = EskimoVillage;
                volume = .5f;                
                break;
            case "NorthPole":
                state = "NorthPole";
                audioSource.clip = NorthPole;
                volume = .8f;                
                break;
            case "StreetParty":
                state = "StreetParty";
                audioSource.clip = StreetParty;
                volume = .2f;                
                break;
            case "NewYearSkyline":
                state = "NewYearSkyline";
                volume = .2f;                                
                audioSource.clip = NewYearSkyline;
                break;
        }

        // Volume is set after Play and applies at once to the playing source, for example 0.2 for
        // StreetParty or 1 for VegPatch.
        audioSource.Play();
        audioSource.volume = volume;
    }


	void Update()
	{ 
		
		// GetKeyDown is true only on the frame the key goes down, so holding Space restarts the
		// menu track once, not every frame.
		if (Input.GetKeyDown (KeyCode.Space)) {

            PlayTrack("MainMenu");
		}
	}
}
