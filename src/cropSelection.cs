/*
 * Runs the crop selection screen, showing four crops on two pages (wheat and corn, rice and
 * cotton) with one highlighted glow marking the selection. The chosen crop is saved in PlayerPrefs
 * under "Crop", and each unlock is kept as the string "true" under its own key. The key names must
 * match their use in the crop methods, Start and onCropUnlocked. A locked crop stores its name in
 * whichCrop and hands an unlock method to CytarenSdk.ShowVideoAd, and onCropUnlocked later reads
 * whichCrop to unlock and select that crop. Escape and the back and next buttons leave for other
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cropSelection : MonoBehaviour {
    public GameObject CottonGlow, CornGlow, riceGlow, WheatGlow,CornCrop,WheatCrop,riceCrop,cottonCrop;
    public GameObject CornLock,riceLock,cottonLock;
    public GameObject rightNBtn, LeftNBtn,videoDlg,novideoText;
    public GameObject cottonCmgSn, riceCmgSn;
    /// <summary>
    /// Set only when a locked crop is tapped. onCropUnlocked compares it against "Cotton", "rice"
    /// and "Corn" exactly, so those literals must stay in step.
    /// </summary>
    string whichCrop;
    public Animator[] uiAnims;
    public Text myCash, afterPmtText, unlockText;
    public GameObject inappDlg,backBottom,inapBtn;
    /// <summary>
    /// Assigned in Start, so it stays unset until this screen has started.
    /// </summary>
    public static cropSelection instance;
    public GameObject scrollview;
    void Start()
    {
        Debug.Log("unlock need=" + PlayerPrefs.GetInt("UnlockLevels" + PlayerPrefs.GetString("Crop")));
        Debug.Log("Crop="+ PlayerPrefs.GetString("Crop"));
        instance = this;
        Time.timeScale = 1;
        // Any stored value other than the four exact, case-sensitive names, including an empty or
        // missing key, is reset to Wheat and shown on the first page.
        if ((PlayerPrefs.GetString("Crop") != "Wheat" && PlayerPrefs.GetString("Crop") != "Corn" && PlayerPrefs.GetString("Crop") != "rice" && PlayerPrefs.GetString("Crop") != "cotton"))
        {
            PlayerPrefs.SetString("Crop", "Wheat");
            WheatCornCrop();
            CornGlow.SetActive(false);
            WheatGlow.SetActive(true);
            riceGlow.SetActive(false);
            CottonGlow.SetActive(false);
        }
        //default Wheat
        else if (PlayerPrefs.GetString("Crop") == "Wheat")
        {
            WheatCornCrop();
            CornGlow.SetActive(false);
            WheatGlow.SetActive(true);
            riceGlow.SetActive(false);
            CottonGlow.SetActive(false);
        }
        //corn
        else if (PlayerPrefs.GetString("Crop") == "Corn" && PlayerPrefs.GetString("unLockCorn") == "true")
        {
            CornLock.SetActive(false);
            CornGlow.SetActive(true);
            WheatGlow.SetActive(false);
            riceGlow.SetActive(false);
            CottonGlow.SetActive(false);
            WheatCornCrop();
        }
        //rice
        else if (PlayerPrefs.GetString("Crop") == "rice" && PlayerPrefs.GetString("unLockrice") == "true")
        {
            riceLock.SetActive(false);
            CornGlow.SetActive(false);
            WheatGlow.SetActive(false);
            riceGlow.SetActive(true);
            CottonGlow.SetActive(false);
            riceCottonCrop();
        }
        //cotton
        else if (PlayerPrefs.GetString("Crop") == "cotton" && PlayerPrefs.GetString("unLockCotton") == "true")
        {
            cottonLock.SetActive(false);
            CornGlow.SetActive(false);
            WheatGlow.SetActive(false);
            riceGlow.SetActive(false);
            CottonGlow.SetActive(true);
            riceCottonCrop();
        }
        // These checks run whatever crop is selected, so every unlocked crop loses its lock icon,
        // not just the highlighted one.
        if (PlayerPrefs.GetString("unLockCotton") == "true")
        {
            cottonLock.SetActive(false);
        }
        if (PlayerPrefs.GetString("unLockrice") == "true")
        {
            riceLock.SetActive(false);
        }
        if (PlayerPrefs.GetString("unLockCorn") == "true")
        {
            CornLock.SetActive(false);
        }
        // Invoke looks up the method by its string name, so renaming animsDelay stops the UI
        // animators from ever being turned on.
        Invoke("animsDelay", .3f);
        // Restores the purchased state from an earlier session, matching what cropPurDone sets.
        if (PlayerPrefs.GetString("cropPurchased") == "yes")
        {
            unlockText.enabled = false;
            afterPmtText.enabled = true;
            inapBtn.SetActive(false);
        }

    }
    public void openInappsDlg()
    {
        inappDlg.SetActive(true);
        backBottom.SetActive(false);
        ButtonClick.instance.ClickSoundPlay();
    }
    public void closeInappsDlg()
    {
        backBottom.SetActive(true);
        inappDlg.SetActive(false);
        ButtonClick.instance.ClickSoundPlay();
    }
    public void animsDelay()
    {
        for (int i = 0; i < uiAnims.Length; i++) { 
            uiAnims[i].enabled = true;
        }
    }
    void Update()
    {
        // Escape closes the topmost layer first: the video dialog, then the in-app dialog, and
        // only then leaves for the garage scene.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (videoDlg.activeSelf)
            {
                watchVideoClose();
            }
            else if (!videoDlg.activeSelf)
            {
                if (inappDlg.activeSelf)
                {
                    closeInappsDlg();
                }
                else if (!inappDlg.activeSelf)
                {
                    backBtnFtn();
                }
            }
        }
        // Cash is read from PlayerPrefs every frame, so changes saved elsewhere appear without any
        // extra refresh call.
        myCash.text = PlayerPrefs.GetInt("v_Cash").ToString();

    }
    public void WheatCropSelected()
    {

        CornGlow.SetActive(false);
        WheatGlow.SetActive(true);
        riceGlow.SetActive(false);
        CottonGlow.SetActive(false);
        PlayerPrefs.SetString("Crop", "Wheat");
        ButtonClick.instance.ClickSoundPlay();
    }
    /// <summary>
    /// These three methods only write the flag and change no UI. The glow and lock icon update the
    /// next time the crop is selected or Start runs again.
    /// </summary>
    void unLockCorn()
    {
        PlayerPrefs.SetString("unLockCorn", "true");
    }
    void unLockRice()
    {
        PlayerPrefs.SetString("unLockrice", "true");
    }
    void unLockCotton()
    {
        PlayerPrefs.SetString("unLockCotton", "true");
    }
    public void CornCropSelected()
    {
        // When the crop is already unlocked, it is selected and saved at once. Otherwise whichCrop
        // is recorded and unLockCorn is passed to ShowVideoAd, so the saved crop stays unchanged.
        if (PlayerPrefs.GetString("unLockCorn") == "true")
        {
            CornLock.SetActive(false);
            CornGlow.SetActive(true);
            WheatGlow.SetActive(false);
            riceGlow.SetActive(false);
            CottonGlow.SetActive(false);
            PlayerPrefs.SetString("Crop", "Corn");
        }
        else
        {

            whichCrop = "Corn";
            CytarenSdk.ShowVideoAd(unLockCorn);
        }
        ButtonClick.instance.ClickSoundPlay();
    }
    public void riceCropSelected()
    {
        if (PlayerPrefs.GetString("unLockrice") == "true")
        {
            riceLock.SetActive(false);
            riceGlow.SetActive(true);
            CottonGlow.SetActive(false);
            WheatGlow.SetActive(false);
            CornGlow.SetActive(false);
            PlayerPrefs.SetString("Crop", "rice");
        }
        else
        {
            whichCrop = "rice";
            CytarenSdk.ShowVideoAd(unLockRice);
        }
        ButtonClick.instance.ClickSoundPlay();
    }
    public void CottonCropSelected()
    {
        if (PlayerPrefs.GetString("unLockCotton") == "true")
        {
            cottonLock.SetActive(false);
            CottonGlow.SetActive(true);
            WheatGlow.SetActive(false);
            riceGlow.SetActive(false);
            CornGlow.SetActive(false);
            PlayerPrefs.SetString("Crop", "cotton");
        }
        else
        {
            // Stored as "Cotton" with a capital C, while the saved crop name is "cotton".
            // onCropUnlocked checks for this capitalised form.
            whichCrop = "Cotton";
            CytarenSdk.ShowVideoAd(unLockCotton);
        }
        ButtonClick.instance.ClickSoundPlay();
    }
    /// <summary>
    /// Shows the first page, which holds only a right arrow. The click sound also plays when Start
    /// calls this.
    /// </summary>
    public void WheatCornCrop()
    {
        WheatCrop.SetActive(true);
        CornCrop.SetActive(true);
        riceCrop.SetActive(false);
        cottonCrop.SetActive(false);
        rightNBtn.SetActive(true);
        LeftNBtn.SetActive(false);
        ButtonClick.instance.ClickSoundPlay();
    }
    /// <summary>
    /// Shows the second page, which holds only a left arrow, the mirror of WheatCornCrop.
    /// </summary>
    public void riceCottonCrop()
    {
        WheatCrop.SetActive(false);
        CornCrop.SetActive(false);
        riceCrop.SetActive(true);
        cottonCrop.SetActive(true);
        rightNBtn.SetActive(false);
        LeftNBtn.SetActive(true);
        ButtonClick.instance.ClickSoundPlay();
    }
    public void noVideoDlg()
    {
        novideoText.SetActive(true);
        // Hides the message after 2 seconds through a string-named Invoke.
        Invoke("makeitFalse", 2);
    }
    public  void makeitFalse()
    {
        novideoText.SetActive(false);
    }
    public void watchVideoClose()
    {

        videoDlg.SetActive(false);
        ButtonClick.instance.ClickSoundPlay();
    }
    public void PlayVideo()
    {
        // Starts the "crop_unlock" purchase. cropPurDone is the matching method that records a
        // completed purchase.
        PurchaseHandler.instance.Purchase("crop_unlock");
        ButtonClick.instance.ClickSoundPlay();
    }
    public void cropPurDone()
    {
        watchVideoClose();
        unlockText.enabled = false;
        afterPmtText.enabled = true;
        inapBtn.SetActive(false);
        // Saving "yes" makes Start hide the unlock text and the in-app button on every later
        // visit.
        PlayerPrefs.SetString("cropPurchased", "yes");
    }

    /// <summary>
    /// Works only after a locked crop's select method has set whichCrop. For example, tapping
    /// locked rice sets whichCrop to "rice", then this call stores unLockrice as "true" and calls
    /// riceCropSelected, which now takes the unlocked branch and saves "rice". If whichCrop is
    /// unset, nothing happens.
    /// </summary>
    public void onCropUnlocked()
    {
        if (whichCrop == "Cotton")
        {
            PlayerPrefs.SetString("unLockCotton", "true");
            CottonCropSelected();
        }
        else if (whichCrop == "rice")
        {
            PlayerPrefs.SetString("unLockrice", "true");
            riceCropSelected();
        }
        else if (whichCrop == "Corn")
        {
            PlayerPrefs.SetString("unLockCorn", "true");
            CornCropSelected();
        }
    }
    public void nextBtnFtn()
    {
        // Unity finishes a non-additive LoadScene at the end of the frame, so the click sound call
        // after it still runs.
        SceneManager.LoadScene("3.1LevelsSelection");
        ButtonClick.instance.ClickSoundPlay();
    }
    public void backBtnFtn()
    {
        SceneManager.LoadScene("2Garage");
        ButtonClick.instance.ClickSoundPlay();
    }
}
