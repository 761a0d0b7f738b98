/*
 * Coordinates a set of popups: openPopup closes every listed popup, the target included, before
 * opening the target. anyPopupOpened reports whether any listed popup's object is active.
 */
using UnityEngine;

public class PopupOpener : MonoBehaviour {

    public PopupUtil[] Popups;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void openPopup(PopupUtil popupObject) {
        foreach (PopupUtil popup in Popups) {
            popup.closePopup();
        }

        popupObject.openPopup();
    }

    /// <summary>
    /// A null exceptionObject closes every listed popup.
    /// </summary>
    public void closeAllPopup(PopupUtil exceptionObject = null) {
        foreach (PopupUtil popup in Popups) {
            if (popup != exceptionObject) {
                popup.closePopup();
            }
        }
    }

    public bool anyPopupOpened() {
        foreach (PopupUtil popup in Popups) {
            if (popup.gameObject.activeSelf) {
                return true;
            }
        }
        return false;
    }
}
