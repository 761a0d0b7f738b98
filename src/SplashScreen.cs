/*
 * Runs the splash screen. Start stretches a white background to fill the orthographic camera view,
 * scales the logos to the screen width, and shows jdLogo with its label beneath while oblerix
 * stays hidden. Because Start leaves oblerixHidden true, Update waits 2.5 seconds, then fades the
 * logo, background and label to transparent over 5 seconds and loads the login scene.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

    public GameObject whiteBackground;
    public GameObject jdLogo;
    public GameObject oblerix;
    public GameObject textLabel;

	private float scaleX;
	private float scaleY;
	private bool hd;

    private SpriteRenderer oblerixRenderer;
    private SpriteRenderer jdlogoRenderer;
    private SpriteRenderer whiteSpriteRenderer;
    private TextMesh textMeshRenderer;


    private float logoChangeTimer = 5f;
    private float logoStayTimer = 1.5f;
    private bool oblerixHidden;


    // Use this for initialization
    void Start () {
		// In a browser web player, runs page JavaScript that inserts an empty div before the
		// body's first child.
		if (Application.platform == RuntimePlatform.OSXWebPlayer ||
		    Application.platform == RuntimePlatform.WindowsWebPlayer) {
			Debug.Log("Web Player detected");
			
			string hackerString = "var headerElement = document.createElement('div');" + "var body = document.getElementsByTagName('body')[0];" + "var insertionPoint = body.children[0]; " + "body.insertBefore(headerElement, insertionPoint);";

			Application.ExternalEval(hackerString);// will run your javascript script in to the browser.
							
		}
		// Screens at least 2048 wide use a 2048x1536 reference, others 1024x768. For example, a
		// width of 1536 gives scaleX 1.5, and 2048 gives 1.0.
		if (Screen.width >= 2048) {
			hd=true ;
		} else {
			hd = false;
		}

		if (hd) {
			scaleX = (float)Screen.width/2048;
			scaleY = (float)Screen.height/1536;
		} else {
			scaleX = (float)Screen.width/1024;
			scaleY = (float)Screen.height/768;
			
		}

      


        SpriteRenderer sr = whiteBackground.GetComponent<SpriteRenderer>();
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        // Height is twice the orthographic size and width follows the screen aspect, e.g. size 5
        // at 1024x768 gives 10 by about 13.33 units. Dividing by the sprite's size stretches the
        // background to fill that view.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        whiteBackground.transform.localScale = new Vector3(worldScreenWidth / width, worldScreenHeight / height, whiteBackground.transform.localScale.z);

        float logoScale = 2f;
        jdLogo.transform.localScale = new Vector3(scaleX * logoScale, scaleX * logoScale, jdLogo.transform.localScale.z);
        jdLogo.GetComponent<Renderer>().enabled = false;


        oblerix.transform.localScale = new Vector3(scaleX,scaleX,oblerix.transform.localScale.z);

        oblerixRenderer = oblerix.GetComponent<SpriteRenderer>();
        jdlogoRenderer = jdLogo.GetComponent<SpriteRenderer>();
        whiteSpriteRenderer = whiteBackground.GetComponent<SpriteRenderer>();
        textMeshRenderer = textLabel.GetComponent<TextMesh>();

        // Font size follows screen height, e.g. 45 at 576 high and 60 at 768 or 1536.
        textMeshRenderer.fontSize = (int)(60*scaleY);

        // Places the label one logo height below the logo's position.
        textMeshRenderer.transform.position = new Vector3(jdlogoRenderer.transform.position.x ,
                                                              jdlogoRenderer.transform.position.y - jdlogoRenderer.transform.GetComponent<Renderer>().bounds.size.y,
                                                          textMeshRenderer.transform.position.z);

        textLabel.GetComponent<Renderer>().enabled = false;

        oblerixHidden = false;

        oblerixHidden = true;
        oblerixRenderer.GetComponent<Renderer>().enabled = false;
        jdlogoRenderer.GetComponent<Renderer>().enabled = true;
        textMeshRenderer.GetComponent<Renderer>().enabled = true;

        logoStayTimer = 2.5f;
        logoChangeTimer = 5f;
    }

    // Update is called once per frame
    void Update () {


        logoStayTimer -= Time.deltaTime;
        if (logoStayTimer <= 0) {


            // Counts down by frame time, so the fade lasts five seconds at any frame rate.
            logoChangeTimer -= Time.deltaTime;
            if (logoChangeTimer > 0) {
                // Alpha is logoChangeTimer / 5, falling from 1 to 0; 2.5 seconds left gives 0.5.
                // The RGB comes from oblerix's color and is applied to jdLogo.
                Color logoColor = oblerixRenderer.color;

                if (!oblerixHidden) {
                    logoColor.a = logoChangeTimer / 5;
                    oblerixRenderer.color = logoColor;
                } else {
                    logoColor.a = logoChangeTimer / 5;
                    jdlogoRenderer.color = logoColor;

                    Color backgroundColor = whiteSpriteRenderer.color;
                    backgroundColor.a = logoColor.a;
                    whiteSpriteRenderer.color = backgroundColor;

                    Color textColor = textMeshRenderer.color;
                    textColor.a = logoColor.a;
                    textMeshRenderer.color = textColor;
                }
            } else {
                if (!oblerixHidden) {
                    oblerixHidden = true;
                    oblerixRenderer.GetComponent<Renderer>().enabled = false;
                    jdlogoRenderer.GetComponent<Renderer>().enabled = true;
                    textMeshRenderer.GetComponent<Renderer>().enabled = true;

                    logoStayTimer = 2.5f;
                    logoChangeTimer = 5f;
                } else {
                    // Loads the login scene once the final fade reaches zero.
                    Application.LoadLevel("login");
                }

            }
        }
	}
}
