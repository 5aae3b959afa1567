using UnityEngine;
using UnityEngine.SceneManagement;

public class HeadScene : MonoBehaviour
{
    void Start()
    {
        // Delayed by a zero-second Invoke so the display settings are applied after the first
        // frame instead of during Start.
        Invoke("NextScene", 0.0f);
    }

    void NextScene()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        float h, w;
        h = Screen.height;
        w = Screen.width;
        // Height over width is stored; 1.78 is the fallback when width reads as zero.
        float ratio = 1.78f;
        if (w > 0)
            ratio = h / w;

        PlayerPrefs.SetFloat("DisplayRatio", ratio);
        PlayerPrefs.Save();

        SceneManager.LoadSceneAsync("Title");
    }
}
