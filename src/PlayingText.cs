/*
 * Types message[i] into a UI Text one letter every letterPause seconds, and Update copies the
 * partial word to the Text each frame. After the last letter the game is paused with timeScale 0
 * and the OK button appears. okClick shows an interstitial ad, restores timeScale 1, shows the
 * loading bar and hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayingText : MonoBehaviour
{
    public string[] message;
    private string currentWord;
    public float letterPause;
    public Text myText;
    public GameObject LoadingBar;
    public GameObject OkButton;
    public static bool Checkjoystick = false;
    public static bool hideEverything = false;
    int i;

    // Use this for initialization
    void Start()
    {
        // This value overrides any Inspector value. A 20-letter message therefore takes 20 × 0.1 =
        // 2 s to type.
        letterPause = 0.1f;
        i = 0;
        // Static fields keep their values across scene loads, so they are reset here.
        hideEverything = false;
        Checkjoystick = false;
        StartCoroutine(TypeText());
    }

    // Update is called once per frame
    void Update()
    {
        myText.text = currentWord;
    }

    public void backbtnpress()
    {
        // Loads the scene at build index 3.
        Application.LoadLevel(3);
    }

    public void okClick()
    {
        Heyzap.HZInterstitialAd.Show();
        Time.timeScale = 1f;
        Debug.Log("Time.timeScale == " + Time.timeScale);
        LoadingBar.SetActive(true);
        gameObject.SetActive(false);
    }

    IEnumerator TypeText()
    {
        print("TypeText Called");
        // An empty message never enters the loop, so the game is not paused and the OK button
        // never appears.
        foreach (char letter in message[i].ToCharArray())
        {
            // WaitForSeconds uses scaled time, which is why timeScale is set to 0 only after the
            // last letter has been added.
            yield return new WaitForSeconds(letterPause);
            // currentWord starts as null, and C# string concatenation treats null as empty, so the
            // first += yields the single letter.
            currentWord += letter;
            GetComponent<AudioSource>().Play();
            if (currentWord.Length == message[i].Length)
            {
                Time.timeScale = 0f;
                OkButton.SetActive(true);
            }
        }
        yield return 0;
    }

    IEnumerator TypeText2()
    {
        currentWord = null;
        foreach (char letter in message[i].ToCharArray())
        {
            yield return new WaitForSeconds(letterPause);
            currentWord += letter;
            if (currentWord.Length == message[i].Length)
            {
                OkButton.SetActive(true);
                Time.timeScale = 0f;
                GetComponent<AudioSource>().Stop();
                Debug.Log("Time.timeScale == " + Time.timeScale);
            }
        }
        yield return 0;
    }
}
