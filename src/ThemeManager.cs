/*
 * Holds the sprite, color and name arrays for three themes and exposes one active set of them. The
 * first instance to wake becomes SharedInstance and survives scene loads. LoadTheme points the
 * active fields at one theme's arrays, and getPasaSprite and getPasaBackSprite read from the
 * active pasaTheme, so the sprites they return depend on the last LoadTheme call.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {

	public string currentThemeName ="SoapOpera";
	/// <summary>
	/// Theme ids accepted by LoadTheme; the matching name constants go into currentThemeName.
	/// </summary>
	public const int DEFAULT_THEME = 1;
	public const int HOLLYWOOD_THEME = 2;
	public const int BOLLYWOOD_THEME = 3;

	public const string SOAP_THEME_NAME = "SoapOpera";
	public const string HOLLYWOOD_THEME_NAME = "HollywoodTheme";
	public const string BOLLYWOOD_THEME_NAME = "BollywoodTheme";



	public int currentTheme;
	public static ThemeManager SharedInstance;
	public Color[] playerTheme;
	public Color[] playerVaultTheme;

	public Sprite[] pasaTheme;
	public string[] themeCelebs;


	// normal theme card backs
	
	public Sprite[] normalPasaTheme;
	public Color[] normalPlayerTheme;
	public Color[] normalVaultText;
	public string[] ordinaryStars;


	//hollywood theme card backs
	public Sprite[] hollywoodPasaTheme;
	public Color[] hollywoodPlayerTheme;
	public Color[] hollywoodVaultText;
	public string[] HollywoodStars;

	//bollywood theme card backs
	
	public Sprite[] bollywoodPasaTheme;
	public Color[] bollywoodPlayerTheme;
	public Color[] bollywoodVaultText;
	public string[] BollywoodStars;

	

	// Use this for initialization
	void Awake () {

		// A later instance neither replaces SharedInstance nor is kept across scene loads.
		if (SharedInstance == null) {
			SharedInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public Sprite getPasaBackSprite(){

		// Slot 28 follows the 28 face sprites at 0 to 27, so the active array needs at least 29
		// entries.
		return pasaTheme [28];
	}
	/// <summary>
	/// Maps a two-digit rank "ab", with a from 0 to 6 and b no greater than a, to its place in row
	/// order, index = a(a+1)/2 + b; for example "42" gives 10 + 2 = 12. Any other string, including
	/// "24" or null, returns null.
	/// </summary>
	public Sprite getPasaSprite(string rank){
		int index =-1;
		switch (rank) {
		case "00":
			index = 0;
			break;

		case "10":
			index = 1;
			break;
		case "11":
			index = 2;	
			break;

		case "20":
			index = 3;
			break;
		case "21":
			index = 4;
			break;
		case "22":
			index = 5;	
			break;

		case "30":
			index = 6;
			break;
		case "31":
			index =7;
			break;
		case "32":
			index = 8;
			break;
		case "33":
			index = 9;
			break;

		case "40":
			index = 10;
			break;
		case "41":
			index = 11;
			break;
		case "42":
			index = 12;
			break;
		case "43":
			index = 13;
			break;
		case "44":
			index = 14;
			break;

		case "50":
			index = 15;
			break;
		case "51":
			index = 16;
			break;
		case "52":
			index = 17;
			break;
		case "53":
			index = 18;
			break;
		case "54":
			index = 19;
			break;
		case "55":
			index = 20;
			break;

		case "60":
			index = 21;
			break;
		case "61":
			index = 22;
			break;
		case "62":
			index = 23;
			break;
		case "63":
			index = 24;
			break;
		case "64":
			index = 25;
			break;
		case "65":
			index = 26;
			break;
		case "66":
			index = 27;
			break;

		}

		if(index > -1){
			return pasaTheme [index];
		}
		return null;

	}
	public void LoadTheme( int theme = DEFAULT_THEME){

		// The arrays are assigned by reference, not copied, and an id other than the three
		// constants leaves every active field unchanged.
		switch(theme){

		case DEFAULT_THEME: 
				pasaTheme = normalPasaTheme;
				playerTheme = normalPlayerTheme;
				currentTheme = DEFAULT_THEME;
				playerVaultTheme = normalVaultText;
				themeCelebs =ordinaryStars;
			currentThemeName = SOAP_THEME_NAME;
				break;

		case HOLLYWOOD_THEME:

				pasaTheme = hollywoodPasaTheme;
				playerTheme = hollywoodPlayerTheme;
				currentTheme = HOLLYWOOD_THEME;
				playerVaultTheme = hollywoodVaultText;
				themeCelebs = HollywoodStars;
			currentThemeName = HOLLYWOOD_THEME_NAME;
			break;
		case BOLLYWOOD_THEME:

			pasaTheme = bollywoodPasaTheme;
			playerTheme = bollywoodPlayerTheme;
			currentTheme = BOLLYWOOD_THEME;
			playerVaultTheme = bollywoodVaultText;
			currentThemeName = BOLLYWOOD_THEME_NAME;
			themeCelebs = BollywoodStars;
			break;
		}

	}


}
