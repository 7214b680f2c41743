using UnityEngine;

public class GamePlayUI : MonoBehaviour {
    public GameObject levelCompletePanel;
    public static GamePlayUI instance;
    void Awake()
    {
        instance = this;
    }
    public void LevelCompleteFtn()
    {
        levelCompletePanel.SetActive(true);
        // Both selection screens put it back to 1 in Start.
        Time.timeScale = 0;
    }
}
