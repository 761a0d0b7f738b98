/*
 * Shows a timed message popup. OpenPopup word-wraps the text, picks a background sprite by line
 * count, grows the object from 0.05 to 1.25 scale with iTween while the red light blinks, and
 * schedules closePopup after the given seconds or 5. closePopup shrinks it back and stops the
 * blink, and the shrink's completion callback hides the text. OpenPopup resets
 * CheckPassTurnCondition, so set it to true afterwards if the popup should close once player-bg1's
 * Player1Script reports turnPlayed.
 */
using UnityEngine;
using System.Collections;

public class PopUpOpenAnimationScript : MonoBehaviour {
    private const float UpperTargetScale = 1.25f;
    private const float LowerTargetScale = 0.05f;

    public GameObject msg_popup_text;
    public float time;

    private TextMesh msg_popup_textMesh;
    private SpriteRenderer localSpriteRenderer;
    public RedLightScript lightScript;
    public Sprite[] popupSprites;

    private bool needToCheckPassTurnCondition;
    private Player1Script player1Script;

    // Use this for initialization
    void Start() {
        msg_popup_text.SetActive(false);
        setLowerTargetScale();
        msg_popup_textMesh = msg_popup_text.GetComponent<TextMesh>();
        localSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void setUpperTargetScale() {
        transform.localScale = new Vector3(
            UpperTargetScale,
            UpperTargetScale,
            transform.localScale.z
        );
    }

    private void setLowerTargetScale() {
        transform.localScale = new Vector3(
            LowerTargetScale,
            LowerTargetScale,
            transform.localScale.z
        );
    }

    // Update is called once per frame
    void Update() {
        if (CheckPassTurnCondition) {
            if (player1Script != null && player1Script.turnPlayed) {
                // Clearing the flag first makes the close run once, not on every frame after the
                // turn is played.
                CheckPassTurnCondition = false;
                closePopup();
            }
        }
    }

    private void AnimateToLowerScaleTarget() {
        Hashtable options = new Hashtable();
        options.Add("x", LowerTargetScale);
        options.Add("y", LowerTargetScale);
        options.Add("time", time);
        // iTween calls this method by name when the shrink ends, so renaming
        // finishedAnimationForLowerScaling stops the text from being hidden.
        options.Add("oncomplete", "finishedAnimationForLowerScaling");

        iTween.ScaleTo(gameObject, options);
    }

    public void finishedAnimationForLowerScaling() {
        setLowerTargetScale();
        msg_popup_text.SetActive(false);
    }

    public void finishedAnimationForUpperScaling() {
        setUpperTargetScale();
    }

    private void AnimateToUpperScaleTarget() {
        Hashtable options = new Hashtable();
        options.Add("x", UpperTargetScale);
        options.Add("y", UpperTargetScale);
        options.Add("time", time);
        options.Add("oncomplete", "finishedAnimationForUpperScaling");

        iTween.ScaleTo(gameObject, options);
    }

    /// <summary>
    /// Greedy word wrap: each word is appended with a leading space, and when the line would exceed
    /// lineLength, the current line is flushed and the word starts a new one. linecounts gains one
    /// per break, so it equals lines minus one. The first line starts with a space, which
    /// Substring(1) removes. Example with lineLength 5 and "aaa bbb": " aaa" fits, but " aaa bbb"
    /// (8) does not, giving "aaa\nbbb" with linecounts 1. Empty input returns an empty string.
    /// </summary>
    private string ResolveTextSize(string input, int lineLength, ref int linecounts) {

        string[] words = input.Split(" "[0]);
        string wrappedText = string.Empty;
        string line = string.Empty;

        foreach (string word in words) {
            string newLine = line + " " + word;

            if (newLine.Length > lineLength) {
                wrappedText += line + "\n";
                linecounts++;
                line = word;
            } else {
                line = newLine;
            }
        }

        wrappedText += line;
        return wrappedText.Substring(1, wrappedText.Length - 1);
    }

    //Public interface
    public bool CheckPassTurnCondition {
        get { return needToCheckPassTurnCondition; }
        set {
            needToCheckPassTurnCondition = value;
            if (value == true) {
                // GameObject.Find returns null if player-bg1 is absent, and the GetComponent call
                // then throws.
                player1Script = GameObject.Find("player-bg1").GetComponent<Player1Script>();
            }
        }
    }

    public void OpenPopup(string textValue, bool bigPopup = false, float seconds = 0f) {
        CheckPassTurnCondition = false;
        // Drops any close still scheduled by an earlier open, so the earlier timer cannot shut
        // this popup early.
        CancelInvoke("closePopup");

        int lineCounts = 0;
        string updatedText = ResolveTextSize(textValue, 25, ref lineCounts);

        setLowerTargetScale();

        if (Application.loadedLevelName == "PlayNowGame")
        {
            Sounds.sharedInstance.play_popup();
        }
        lightScript.setNeedBlink();
        msg_popup_text.SetActive(true);
        AnimateToUpperScaleTarget();
        msg_popup_textMesh.text = updatedText;

        // 0 or 1 breaks use popupSprites[0], 2 to 6 breaks use the break count minus one, and 7 or
        // more use index 6, so the array needs seven entries. Example: 3 breaks (four lines) picks
        // popupSprites[2].
        if (lineCounts > 0 && lineCounts < 7) {
            localSpriteRenderer.sprite = popupSprites[lineCounts - 1];
        } else if (lineCounts == 0) {
            localSpriteRenderer.sprite = popupSprites[0];
        } else {
            localSpriteRenderer.sprite = popupSprites[6];
        }

        // Zero or negative seconds fall back to a 5-second close.
        if (seconds > 0f) {
            Invoke("closePopup", seconds);
        } else {
            Invoke("closePopup", 5f);
        }
    }



    public void closePopup() {
        AnimateToLowerScaleTarget();
        lightScript.unsetNeedBlink();
    }
}
