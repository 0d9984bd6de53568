/*
 * Compares the device's system language with English when the component wakes.
 */
using UnityEngine;


public class ResumeButton : MonoBehaviour 
{
    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
        }
        
    }


	void Update () 
	{
	
	}
}
