/*
 * Picks one of eleven level sound prefabs from the level type chosen in the inspector and spawns
 * it once per game session. Start turns the LevelType enum into its name and switches on that name
 * to choose the GameObject field with the same name. It then looks for an object named
 * "AudioSource". Only if none exists does it instantiate the chosen prefab at the origin, rename
 * it to that name and add NoDelete. A later scene running this code then finds the existing object
 * and spawns nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public enum levelTypes 
	{
		DreamWorld,Forest,DuckPond,CornField,VegPatch,FarmHouse,HenHouse,
        EskimoVillage,NorthPole,StreetParty,NewYearSkyline,
    };

    /// <summary>
    /// new levelTypes() is the enum's zero value, DreamWorld, until another value is set in the
    /// inspector.
    /// </summary>
    public levelTypes LevelType = new levelTypes();

    public string xxxxxxxxxxxxxxxxxxxxxx = "xxxxxxxxx";

    public GameObject DreamWorld;
    public GameObject Forest;
    public GameObject DuckPond;
    public GameObject CornField;
    public GameObject VegPatch;
    public GameObject FarmHouse;
    public GameObject HenHouse;
    public GameObject EskimoVillage;
    public GameObject NorthPole;
    public GameObject StreetParty;
    public GameObject NewYearSkyline;
   
    string levelType;
    GameObject levelSound;
    
    void Start ()
    {
        // Each case string equals one enum member name, so LevelType = HenHouse gives "HenHouse"
        // and selects the HenHouse field.
        levelType = LevelType.ToString();

        switch(levelType)
        {
            case "DreamWorld":
                levelSound = DreamWorld;
                break;
            case "Forest":
                levelSound = Forest;
                break;
            case "DuckPond":
                levelSound = DuckPond;
                break;
            case "CornField":
                levelSound = CornField;
                break;
            case "VegPatch":
                levelSound = VegPatch;
                break;
            case "FarmHouse":
                levelSound = FarmHouse;
                break;
            case "HenHouse":
                levelSound = HenHouse;
                break;
            case "EskimoVillage":
                levelSound = EskimoVillage;
                break;
            case "NorthPole":
                levelSound = NorthPole;
                break;
            case "StreetParty":
                levelSound = StreetParty;
                break;
            case "NewYearSkyline":
                levelSound = NewYearSkyline;
                break;
            
        }
        
            // GameObject.Find matches by name, so renaming the clone to "AudioSource" below is
            // what makes this check see it on later loads.
            if (GameObject.Find("AudioSource") == null)
            {
                GameObject myAudio = Instantiate(levelSound, Vector3.zero, Quaternion.identity) as GameObject;
                myAudio.transform.gameObject.name = "AudioSource";    
                myAudio.AddComponent<NoDelete>();
            }
    }
}
