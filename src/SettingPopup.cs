using UnityEngine;

public class SettingPopup : PopupUtil {

	// Use this for initialization
    private void Start()
    {
    }
    
    // Update is called once per frame
    private void Update()
    {
    }
    /// <summary>
    /// Hides the popup by deactivating its whole object.
    /// </summary>
    public override void closePopup()
    {
        gameObject.SetActive(false);
    }

    public override void openPopup()
    {
        gameObject.SetActive(true);
    }
}
