using UnityEngine;

public class ButtonClick : MonoBehaviour {
    public AudioSource clickSound;
    public static ButtonClick instance;
    void Awake()
    {
        // Set on waking, as cropSelection.Start already clicks.
        instance = this;
    }
    public void ClickSoundPlay()
    {
        clickSound.Play();
    }
}
