/*
 * Runs a level-select screen whose unlock progress is kept per crop in PlayerPrefs under
 * "UnlockLevels" plus the stored "Crop" string. Start reads that count and uses it to choose the
 * starting page, the arrow buttons and which level buttons can be pressed. A rewarded video
 * through CytarenSdk raises the count by one, and unlockPurchased raises it straight to 9.
 * Choosing a level stores its index in "currentLevel" and loads the "3.2controlSelection" scene.
 * Escape either closes the video dialog or goes back to the "3.0CropSel" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {

	public GameObject videoDlg;
	public GameObject levelsDlg;

	public GameObject prevBtn;

	public GameObject nextBtn;
							  
	public GameObject Level_Drive;
	public GameObject Level1;
	public GameObject Level2;
	public GameObject Level3;
	public GameObject Level4;
	public GameObject Level5;
	public GameObject Level6;
	public GameObject Level7;
	public GameObject Level8;
	public GameObject Level9;

	public GameObject loadingImg;
	public GameObject unLockLevelsBtn;
	public GameObject noVideoDlg;
	/// <summary>
	/// Indexed 0 to 9 by the unlock loops, so it must hold at least ten buttons in level order.
	/// </summary>
	public GameObject[] levels;

	/// <summary>
	/// Current page, 1 to 3. nextBtnFtn and prevBtnFtn keep it in that range, and updateLevels only
	/// reacts to these three values.
	/// </summary>
	int page;

	public Animator[] uiAnims;

	/// <summary>
	/// Assigned in Start, so it is only set once this screen's Start has run.
	/// </summary>
	public static LevelSelection instance;

	#region Video methods

	/// <summary>
	/// Hides only the video dialog and leaves levelsDlg as it is, unlike watchVideoClose.
	/// </summary>
	public void videoBack()
	{
		videoDlg.SetActive (false);
	}

	#endregion

	// Use this for initialization
	void Start ()
	{
		instance = this;

		// The three branches cover every integer, so page is always set. Counts below 4, including
		// negative ones, give page 1, counts 4 to 8 give page 2, and 9 or more give page 3.
		if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) < 4) {
			Level_Drive.SetActive (true);
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);

			page = 1;
			nextBtn.SetActive (true);
			prevBtn.SetActive (false);
		} 
		else if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) < 9) {
			Level_Drive.SetActive (true);
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);
			page = 2;
			nextBtn.SetActive (true);
			prevBtn.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) >= 9) {
			Level_Drive.SetActive (true);
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);
			page = 3;
			nextBtn.SetActive (false);
			prevBtn.SetActive (true);
		}
			
		// Each button whose index is no higher than the unlock count is enabled. For a count of 3,
		// buttons 0 to 3 can be pressed and buttons 4 to 9 are locked with their labels hidden.
		for (int i = 0; i < 10; i++) {
			
			if (i <= PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop"))) {
				
				levels [i].GetComponent<Button> ().interactable = true;
				levels [i].GetComponentInChildren<Text> ().enabled = true;
			} 
			else {
				levels [i].GetComponent<Button> ().interactable = false;
				levels [i].GetComponentInChildren<Text> ().enabled = false;
			}
		}


		if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) >= 9) {
			disableUnlockBtn ();
		}


		// Invoke runs on scaled time, so a zero time scale left over from an earlier scene would
		// stop the 0.3 s delay from ever firing.
		Time.timeScale = 1;

		// The method is called by its name as a string, so renaming animsDelay breaks this call
		// without a compile error.
		Invoke ("animsDelay", 0.3f);

		if(PlayerPrefs.GetString("adsShow") != "false")
		{
		}
	}

	public void animsDelay()
	{
		for (int i = 0; i < uiAnims.Length; i++) {
			uiAnims [i].enabled = true;
		}
	}


	public void noVideoFtn()
	{
		noVideoDlg.SetActive (true);
		// Hides the notice again after 2 seconds. As above, the call depends on the name
		// makeitFalse as a string.
		Invoke ("makeitFalse", 2);

		ButtonClick.instance.ClickSoundPlay();
	}

	void makeitFalse()
	{
		noVideoDlg.SetActive (false);

	}

	public void disableUnlockBtn()
	{
		// Makes the unlock-all button unclickable and hides its label.
		unLockLevelsBtn.GetComponent<Button> ().interactable = false;
		unLockLevelsBtn.GetComponentInChildren<Text> ().enabled = false;
	}
		
	void Update ()
	{
		// Escape works like the back button, except that an open video dialog is closed through
		// watchVideoClose, which also brings back levelsDlg.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (videoDlg.activeSelf) {
				watchVideoClose ();
			} else if (!videoDlg.activeSelf) {
				backBtnFtn ();
			}
				

			ButtonClick.instance.ClickSoundPlay();
		}



		// Pressing U sets "UnlockLevels" to 1 and sets the current crop's count to 0. The buttons
		// on screen only change when Start runs again.
		if (Input.GetKeyDown (KeyCode.U)) {
			PlayerPrefs.SetInt ("UnlockLevels", 1);

			PlayerPrefs.SetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop"), 0);

			Debug.Log ("Level Update  UnlockWheat" + PlayerPrefs.GetInt ("UnlockLevels" + "Wheat"));
		}
	}
		

	public void openWatchVideoDlg()
	{
		// The reward callback is passed before the levels dialog is hidden. This method never
		// turns on videoDlg.
		CytarenSdk.ShowVideoAd(onRewardedVideoSuccess);
		levelsDlg.SetActive (false);
		ButtonClick.instance.ClickSoundPlay();
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
	}

	public void unlockNextLevel()
	{
		ButtonClick.instance.ClickSoundPlay();
	}

	public void onRewardedVideoSuccess()
	{
		// Nothing changes once the count reaches 9. For example, a count of 8 becomes 9,
		// "unLockCorn" is set to "true", and buttons 0 to 9 are enabled.
		if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) < 9) {
			PlayerPrefs.SetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop"), PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) + 1); 
			if (PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")) == 9) {
				PlayerPrefs.SetString ("unLockCorn", "true");
			}
			for (int i = 0; i <= PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")); i++) {
				levels [i].GetComponent<Button> ().interactable = true;
				levels [i].GetComponentInChildren<Text> ().enabled = true;
			}
		}
		// Runs even when nothing was unlocked. Unless videoDlg is active, it loads the
		// crop-selection scene.
		backBtnFtn ();
	}

	public void unlockAllLevels()
	{
		// Only starts the store purchase. This method does not change the unlock count.
		PurchaseHandler.instance.Purchase ("unlock_all_levels");

		ButtonClick.instance.ClickSoundPlay();
	}

	public void unlockPurchased()
	{
		// Sets the current crop's count to the maximum of 9, so the loop below enables all ten
		// buttons.
		PlayerPrefs.SetInt ("UnlockLevels"+PlayerPrefs.GetString("Crop"), 9); 
		for (int i = 0; i <= PlayerPrefs.GetInt ("UnlockLevels" + PlayerPrefs.GetString ("Crop")); i++) {
			levels [i].GetComponent<Button> ().interactable = true;
			levels [i].GetComponentInChildren<Text> ().enabled = true;
		}
		disableUnlockBtn();
	}

	public void watchVideoClose()
	{
		videoDlg.SetActive (false);
		levelsDlg.SetActive (true);
		ButtonClick.instance.ClickSoundPlay();

		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
	}

	public void nextBtnFtn()
	{
		// Stops at page 3, so a press on the last page only plays the click sound.
		if (page < 3)  {
			page = page + 1;
			updateLevels ();
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void prevBtnFtn()
	{
		// This stops at page 1, as nextBtnFtn stops at page 3.
		if (page > 1) {
			page = page - 1;
			updateLevels ();
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void backBtnFtn()
	{
		// When the video dialog is open, this returns to the level list. Otherwise it leaves this
		// screen.
		if (videoDlg.activeSelf) {
			videoDlg.SetActive (false);
			levelsDlg.SetActive (true);


			if(PlayerPrefs.GetString("adsShow") != "false")
			{
				
			}
		} 
		else {
			SceneManager.LoadScene ("3.0CropSel");

			if(PlayerPrefs.GetString("adsShow") != "false")
			{
				
			}
		}
	}

	public void updateLevels()
	{
		// Level_Drive is never touched here. Every branch turns on Level1 to Level9, so the pages
		// differ only in which arrow buttons are shown.
		if (page == 1) {
			
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);
			nextBtn.SetActive (true);
			prevBtn.SetActive (false);
		}
		else if (page == 2) {
			
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);
			nextBtn.SetActive (true);
			prevBtn.SetActive (true);
		}
		else if (page == 3) {
			
			Level1.SetActive (true);
			Level2.SetActive (true);
			Level3.SetActive (true);
			Level4.SetActive (true);
			Level5.SetActive (true);
			Level6.SetActive (true);
			Level7.SetActive (true);
			Level8.SetActive (true);
			Level9.SetActive (true);
			nextBtn.SetActive (false);
			prevBtn.SetActive (true);
		}
	}

	public void loadLevel1()
	{
		// Each loadLevelN method stores N minus 1 as "currentLevel" in the same way, so this
		// button stores index 0.
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 0);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel2()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 1);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel3()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 2);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel4()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 3);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel5()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 4);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel6()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 5);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel7()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 6);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel8()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 7);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void loadLevel9()
	{
		Application.LoadLevel ("3.2controlSelection");
		PlayerPrefs.SetInt ("currentLevel", 8);
		if(PlayerPrefs.GetString("adsShow") != "false")
		{
			
		}
		ButtonClick.instance.ClickSoundPlay();
	}

	public void LoadLevel_Drive()
	{
		Application.LoadLevel ("3.2controlSelection");
		// The drive level uses index 9, the last slot in levels, and unlike loadLevel1 to
		// loadLevel9 it has no "adsShow" check.
		PlayerPrefs.SetInt ("currentLevel", 9);

		ButtonClick.instance.ClickSoundPlay();
	}
		
}
