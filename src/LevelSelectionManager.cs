/*
 * Runs a level-select screen: on start it unpauses audio and time, then hides lock overlays up to
 * the saved "Locks" value. Button handlers show an interstitial ad, play a click sound and load
 * another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour
{
    public GameObject[] LevelLocked;
    public static int levelnumber;
    GameObject ButtonClickSound;

    // Use this for initialization
    void Start()
    {
        Heyzap.HZIncentivizedAd.Fetch();

        ButtonClickSound = GameObject.FindGameObjectWithTag("ButtonClick");
        AudioListener.pause = false;
        Time.timeScale = 1;
        locklevels();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("lock is" + PlayerPrefs.GetInt("Locks"));
    }
    public void locklevels()
    {

        // The bound is inclusive, so a saved value of 2 hides entries 0, 1 and 2.
        for (int i = 0; i <= PlayerPrefs.GetInt("Locks"); i++)
        {
            LevelLocked[i].SetActive(false);
        }
    }
    public void LoadLevel(int Level)
    {
        Heyzap.HZInterstitialAd.Show();

        ButtonClickSound.GetComponent<AudioSource>().Play();

        // Static, so the chosen level stays set after this scene is unloaded.
        levelnumber = Level;
        SceneManager.LoadScene(3);
    }
    public void Back()
    {
        Heyzap.HZInterstitialAd.Show();
        ButtonClickSound.GetComponent<AudioSource>().Play();
        SceneManager.LoadScene(1);
    }
}
