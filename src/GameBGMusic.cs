using UnityEngine;

/// <summary>
/// The background music. The first instance becomes the shared one and is kept across scene loads,
/// so the music runs on from the lobby into the game; a copy found in a later scene removes itself.
/// It starts playing if the stored music flag is on; the music switches turn it on and off.
/// </summary>
public class GameBGMusic : MonoBehaviour
{
	public static GameBGMusic ShareInstance;
	public AudioClip music;
	private AudioSource localAudioSource;

	void Awake()
	{
		if (ShareInstance != null && ShareInstance != this)
		{
			Destroy(this);
			return;
		}
		ShareInstance = this;
		DontDestroyOnLoad(this.gameObject);
		localAudioSource = gameObject.AddComponent<AudioSource>();
		localAudioSource.clip = music;
		localAudioSource.loop = true;
	}

	void Start()
	{
		if (ShareInstance != this)
		{
			return;
		}
		if (Parameters.getMusicFlag())
		{
			startMusic();
		}
		else
		{
			stopMusic();
		}
	}

	/// <summary>
	/// Plays from the start unless already playing, so switching on twice does not restart it.
	/// </summary>
	public void startMusic()
	{
		if (!localAudioSource.isPlaying)
		{
			localAudioSource.Play();
		}
	}

	public void stopMusic()
	{
		localAudioSource.Stop();
	}
}
