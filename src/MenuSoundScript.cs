/*
 * Plays the menu sound effects at the main camera's position through a shared instance. Awake
 * claims SharedInstance only if it is empty, but Start assigns it unconditionally, so the last
 * instance to start is the one used.
 */
using UnityEngine;

public class MenuSoundScript : MonoBehaviour {

    public static MenuSoundScript SharedInstance;
	bool soundEnabled;
	public AudioClip ButtonClick;
	public AudioClip WheelTickerSound;
	public AudioClip WhooshSound;
    
	// Use this for initialization
	void Awake()
    {
        if (SharedInstance == null)
        {
            SharedInstance = this;
        }
    }
    void Start()
    {
        SharedInstance = this;
        soundEnabled = Parameters.getSoundFlag();
    }
	// Update is called once per frame
	void Update () {
		
	}
	public void play_WheelTick()
	{
		// The sound flag is read again on every call rather than taken from soundEnabled, so a
		// changed setting applies to the next sound.
		if(Parameters.getSoundFlag()){
			AudioSource.PlayClipAtPoint(WheelTickerSound, Camera.main.transform.position);
		}
	}
	public void play_whoosh()
	{
		if(Parameters.getSoundFlag()){
			AudioSource.PlayClipAtPoint(WhooshSound, Camera.main.transform.position);
		}
	}
	public void play_ButtonClick()
	{
		if(Parameters.getSoundFlag()){
			AudioSource.PlayClipAtPoint(ButtonClick, Camera.main.transform.position);
		}
	}

}
