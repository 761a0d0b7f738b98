/*
 * Plays the game's sound effects and vibration, each gated by a flag that is saved through
 * Parameters. Numbers are spoken by turning them into words with MultiCurrency, mapping each word
 * to a clip through a table built in Start, and playing those clips as a slightly overlapping
 * sequence in a coroutine. Start must run before play_NumberSound, because the table is created
 * there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Sounds : MonoBehaviour {
	/// <summary>
	/// Setting this also saves the flag via Parameters; the play methods read only the backing
	/// field.
	/// </summary>
	public bool SoundEnabled
	{ get { return this.soundEnabled; }
		set{
			this.soundEnabled = value;
			Parameters.setSoundFlag (value);
		}
	}

	/// <summary>
	/// Starts or stops background music through the GameBGMusic instance before storing and saving
	/// the flag, so that instance must exist whenever this is set.
	/// </summary>
	public bool MusicEnabled
	{ get { return this.musicEnabled; }
		set{
			if (value == true) {
				GameBGMusic.ShareInstance.startMusic ();
			} else {
				GameBGMusic.ShareInstance.stopMusic ();
			}

			this.musicEnabled = value;
			Parameters.setMusicFlag (value);
		}
	}

	/// <summary>
	/// Read only by play_turn, independently of the sound flag.
	/// </summary>
	public bool VibrateEnabled
	{ get { return this.vibrateEnabled; }
		set{
			this.vibrateEnabled = value;
			Parameters.setVibrateFlag(value);
		}
	}
	private AudioSource localAudioSource;
	/// <summary>
	/// Assigned in Start, so a later instance's Start replaces an earlier one.
	/// </summary>
	public static Sounds sharedInstance;
	/// <summary>
	/// Number-word clips, reached through WordToSoundClipMapping.
	/// </summary>
	public AudioClip one;
	public AudioClip two;
	public AudioClip three;
	public AudioClip four;
	public AudioClip five;
	public AudioClip six;
	public AudioClip seven;
	public AudioClip eight;
	public AudioClip nine;
	public AudioClip ten;
    public AudioClip eleven;
    public AudioClip twelve;
    public AudioClip thirteen;
    public AudioClip fourteen;
    public AudioClip fifteen;
    public AudioClip sixteen;
    public AudioClip seventeen;
    public AudioClip eighteen;
    public AudioClip nineteen;
    public AudioClip twenty;
    public AudioClip thirty;
    public AudioClip forty;
    public AudioClip fifty;
    public AudioClip sixty;
    public AudioClip seventy;
    public AudioClip eighty;
    public AudioClip ninty;
    public AudioClip hundred;
    public AudioClip thousand;
    public AudioClip million;
    public AudioClip allIn;

    /// <summary>
    /// play_chipSounds picks one of these five at random.
    /// </summary>
    public AudioClip chip_sound1;
    public AudioClip chip_sound2;
    public AudioClip chip_sound3;
    public AudioClip chip_sound4;
    public AudioClip chip_sound5;

    public AudioClip dollar_singular;
    public AudioClip dollar_plural;
    public AudioClip laughter;
    public AudioClip popup;
    public AudioClip theWinnerTakes;
    public AudioClip totalPot1;
    public AudioClip totalPot2;
    public AudioClip turn;
    public AudioClip dominoClank;
    public AudioClip swoosh;
    public AudioClip sliderSound;
    public AudioClip ButtonClick;

    private bool soundEnabled = true;
	private bool vibrateEnabled = true;
	private bool sliderSoundPlaying;
	private bool musicEnabled = true;
	/// <summary>
	/// Plays each clip in order, waiting the current clip's length minus 35% of the next clip's
	/// length so consecutive clips overlap: a 1.0 s clip followed by a 0.8 s clip waits 1.0 - 0.28
	/// = 0.72 s. The sound flag is checked once, when the coroutine begins.
	/// </summary>
	public IEnumerator AudioSequenceMaker(ArrayList input)
	{		
		if (soundEnabled) {
			for (int t = 0; t < input.Count; t++) {
				// Every element must be an AudioClip or this cast throws.
				AudioClip current = (AudioClip) input [t];
				AudioClip next = null;

				if (t < input.Count - 1) {
					next = (AudioClip)input [t + 1];
				}
		
				AudioSource.PlayClipAtPoint (current, this.transform.position);

				// The last clip has no successor, so nothing is awaited after it.
				if (next != null) {
					yield return new WaitForSeconds (current.length - next.length * 0.35f);
				}
			}

		}
	}


    /// <summary>
    /// Keys must equal the words produced by the converter exactly; unmatched words are skipped
    /// without error.
    /// </summary>
    private Dictionary<string, AudioClip> WordToSoundClipMapping;

    /// <summary>
    /// The number is turned into a digit string, converted to words and split on spaces. Each word
    /// found in the mapping adds its clip. With money set, the plural dollar clip is appended for
    /// any number. This throws if called before Start has built the mapping.
    /// </summary>
    public void play_NumberSound(int number, bool money = false)
    { 
        MultiCurrency toWord = new MultiCurrency(MultiCurrency.Criteria.Foreign);
		// " "[0] is the space character, used as the separator; repeated spaces yield empty
		// strings, which are filtered below.
		string[] words = toWord.ConvertToWord(number.ToString()).Split(" "[0]);
  
		ArrayList inputclips = new ArrayList();
		
		foreach (string item in words) {
			if (item != string.Empty && WordToSoundClipMapping.ContainsKey(item)) {
				inputclips.Add (WordToSoundClipMapping [item]);
			}
		}
			
		if (money) {
			inputclips.Add (dollar_plural);	
		}

        // Returns at once; the clips play over the following frames.
        StartCoroutine(AudioSequenceMaker(inputclips));
    }

	void reEnable_sliderSound()
	{
		sliderSoundPlaying=false;
	}

    public void play_buttonClick()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (ButtonClick, this.transform.position);
		}
    }

	public void play_sliderSound()
	{
		if (soundEnabled) {
			sliderSoundPlaying=true;
		}
	}

    public void play_swoosh()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (swoosh, this.transform.position);
		}
    }

    public void play_dominoClank()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (dominoClank, this.transform.position);
		}
    }

    /// <summary>
    /// The clip and the vibration are gated separately, so either can happen without the other.
    /// </summary>
    public void play_turn()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (turn, this.transform.position);
		}

		if (vibrateEnabled) {
            Handheld.Vibrate ();
        }
    }

    public void play_totalPot2()
    {
        if(soundEnabled){
			AudioSource.PlayClipAtPoint (totalPot2, this.transform.position);
		}
    }

    public void play_totalPot1()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (totalPot1, this.transform.position);
		}
    }

    public void play_theWinnerTakes()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (theWinnerTakes, this.transform.position);
		}
    }

    public void play_popup()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (popup, this.transform.position);
		}
    }

    public void play_laughter()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (laughter, this.transform.position);
		}
    }

    public void play_dollarPlural()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (dollar_plural, this.transform.position);
		}
    }

    public void play_dollarSingular()
    {
        if (soundEnabled) {
			AudioSource.PlayClipAtPoint (dollar_singular, this.transform.position);
		}
    }

	public void play_allIn()
	{
		if (soundEnabled) {
			AudioSource.PlayClipAtPoint (allIn, this.transform.position);
		}
	}

    public void play_chipSounds()
    {
        if (soundEnabled) {
			// The integer overload excludes the upper bound, so number is 0 to 4 and each of the
			// five clips is equally likely.
			int number = UnityEngine.Random.Range (0, 5);

			switch (number) {
			case 0:
				AudioSource.PlayClipAtPoint (chip_sound1, this.transform.position);
				break;
			case 1: 
				AudioSource.PlayClipAtPoint (chip_sound2, this.transform.position);
				break;
			case 2: 
				AudioSource.PlayClipAtPoint (chip_sound3, this.transform.position);
				break;
			case 3:
				AudioSource.PlayClipAtPoint (chip_sound4, this.transform.position);
				break;
			case 4:
				AudioSource.PlayClipAtPoint (chip_sound5, this.transform.position);
				break;
			}
		}
    }

	void Awake(){
	
	}

    void Start()
    {
        sharedInstance = this;
			localAudioSource = GetComponent<AudioSource> ();
			sliderSoundPlaying=false;
		// Dictionary.Add throws on a repeated key, so each word may appear only once.
		WordToSoundClipMapping = new Dictionary<string, AudioClip>();
		WordToSoundClipMapping.Add("One",one);
		WordToSoundClipMapping.Add("Two",two);
		WordToSoundClipMapping.Add("Three",three);
		WordToSoundClipMapping.Add("Four",four);
		WordToSoundClipMapping.Add("Five",five);
		WordToSoundClipMapping.Add("Six",six);
		WordToSoundClipMapping.Add("Seven",seven);
		WordToSoundClipMapping.Add("Eight",eight);
		WordToSoundClipMapping.Add("Nine",nine);
		WordToSoundClipMapping.Add("Ten",ten);
        WordToSoundClipMapping.Add("Eleven", eleven);
        WordToSoundClipMapping.Add("Twelve", twelve);
        WordToSoundClipMapping.Add("Thirteen", thirteen);
        WordToSoundClipMapping.Add("Fourteen", fourteen);
        WordToSoundClipMapping.Add("Fifteen", fifteen);
        WordToSoundClipMapping.Add("Sixteen",sixteen);
        WordToSoundClipMapping.Add("Seventeen",seventeen);
        WordToSoundClipMapping.Add("Eighteen", eighteen);
        WordToSoundClipMapping.Add("Nineteen", nineteen);
        WordToSoundClipMapping.Add("Twenty", twenty);
        WordToSoundClipMapping.Add("Thirty", thirty);
        WordToSoundClipMapping.Add("Fourty", forty);
        WordToSoundClipMapping.Add("Fifty", fifty);
        WordToSoundClipMapping.Add("Sixty", sixty);
        WordToSoundClipMapping.Add("Seventy", seventy);
        WordToSoundClipMapping.Add("Eighty", eighty);
        WordToSoundClipMapping.Add("Ninty", ninty);
        WordToSoundClipMapping.Add("Thousand", thousand);
        WordToSoundClipMapping.Add("Hundread", hundred);
        WordToSoundClipMapping.Add("Million", million);


		// Going through the properties writes the loaded values back via Parameters.
		VibrateEnabled = Parameters.getVibrateFlag ();
		SoundEnabled = Parameters.getSoundFlag ();
		// Assigns the field rather than MusicEnabled, so loading the saved value neither starts
		// nor stops music.
		musicEnabled = Parameters.getMusicFlag ();
    }

    void Update()
    {
		

    }
}
