using UnityEngine;

public class OnFinish : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            GamePlayUI.instance.LevelCompleteFtn();
           // Unlock count is stored per saved "Crop" value; a missing key reads 0. Only the newest
           // unlocked level ("currentLevel" equal to the count) unlocks the next one, once.
           if (PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("UnlockLevels" + PlayerPrefs.GetString("Crop")))
               PlayerPrefs.SetInt("UnlockLevels" + PlayerPrefs.GetString("Crop"), PlayerPrefs.GetInt("UnlockLevels" + PlayerPrefs.GetString("Crop")) + 1);

        }
    }

}
