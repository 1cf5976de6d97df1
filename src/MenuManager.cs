/*
 * Drives the main menu of a Unity game. At startup it checks Firebase dependencies and resets a
 * few PlayerPrefs keys. Every frame it refreshes the sound label and four high-score labels from
 * files in the persistent data folder, copying each score into a PlayerPrefs key. UI buttons call
 * the public methods to store a difficulty level, show or hide the difficulty and settings panels,
 * toggle sound, clear scores, share, rate or load a scene. The open flags set by the panel methods
 * decide what Escape does, and the DifficultyLevel key written here picks the scene that
 * StartTheGame loads.
 */
using Firebase;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{ 
    public GameObject panelDiff;
    public GameObject panelSett;
    /// <summary>
    /// Set true by DifficultyPanel_Bring and false by DifficultyPanel_Send; Update reads it
    /// together with panelSettOpen to route the Escape key.
    /// </summary>
    public bool panelDiffOpen;
    public bool panelSettOpen;
    public GameObject panelMenu;
    /// <summary>
    /// Panels are hidden by moving them to this object's position instead of being deactivated.
    /// </summary>
    public GameObject positionHolder;

    public Text highScoreSimple;
    public Text highScoreMedium;
    public Text highScoreHard;
    public Text highScoreBrutal;
    public Text soundOnOff_text;

    public void Awake()
    {
        // The check runs asynchronously and its continuation only logs when the status is not
        // Available; the rest of Awake goes on without waiting for it.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus != DependencyStatus.Available)
            {
                Debug.LogError(string.Format(
                    "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });

        // Each time this object wakes, sound is switched back on and the four previous-score keys
        // are zeroed; Update then restores the scores from files where those exist.
        PlayerPrefs.SetInt("SoundOnOff", 1);
        PlayerPrefs.SetInt("_PreviousScore_Simple", 0);
        PlayerPrefs.SetInt("_PreviousScore_Medium", 0);
        PlayerPrefs.SetInt("_PreviousScore_Hard", 0);
        PlayerPrefs.SetInt("_PreviousScore_Brutal", 0);

        // GetInt returns 0 for a missing key, so a fresh install skips this; a stored count of 5
        // is reset to 0, while 4 is kept.
        if (PlayerPrefs.GetInt("interstitial") > 4)
        {
            PlayerPrefs.SetInt("interstitial", 0);
            Debug.Log("Interstitial was greater than 4. But now : " + PlayerPrefs.GetInt("interstitial"));
        }
    }
    void Update()
    {
        // Escape closes the difficulty panel first, then the settings panel, and quits only when
        // neither is open; if both flags are true, one press closes only the difficulty panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (panelDiffOpen)
            {
                DifficultyPanel_Send();
            }
            else if (panelSettOpen)
            {
                SettingsPanel_Send();
            }
            else if (panelDiffOpen == false && panelSettOpen == false)
            {
                Application.Quit();
            }
        }

        // Only the value 1 shows ON; 0 or any other stored value shows OFF.
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            soundOnOff_text.text = "ON";
        }
        else
        {
            soundOnOff_text.text = "OFF";
        }

        // Each score file is read again every frame, and its first line must parse as an integer.
        // That value goes to the label and to the matching _PreviousScore key, while a missing
        // file shows 0 and leaves the key unchanged.
        if (File.Exists(Path.Combine(Application.persistentDataPath, "ERisAnnVgX")))  //simple diff
        {
            StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, "ERisAnnVgX"));
            int prev_Score_Simple = int.Parse(reader.ReadLine());
            reader.Close();
            highScoreSimple.text = prev_Score_Simple.ToString();
            PlayerPrefs.SetInt("_PreviousScore_Simple", prev_Score_Simple);
        }
        else
        {
            highScoreSimple.text = "0";
        }


        if (File.Exists(Path.Combine(Application.persistentDataPath, "PnigEE7ZTV")))  //medium diff
        {
            StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, "PnigEE7ZTV"));
            int prev_Score_Medium = int.Parse(reader.ReadLine());
            reader.Close(); 
            highScoreMedium.text = prev_Score_Medium.ToString();
            PlayerPrefs.SetInt("_PreviousScore_Medium", prev_Score_Medium);
        }
        else
        {
            highScoreMedium.text = "0";
        }


        if (File.Exists(Path.Combine(Application.persistentDataPath, "qDzYBTolkr")))  //hard diff
        {
            StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, "qDzYBTolkr"));
            int prev_Score_Hard = int.Parse(reader.ReadLine());
            reader.Close();
            highScoreHard.text = prev_Score_Hard.ToString();
            PlayerPrefs.SetInt("_PreviousScore_Hard", prev_Score_Hard);
        }
        else
        {
            highScoreHard.text = "0";
        }

        if (File.Exists(Path.Combine(Application.persistentDataPath, "RNNmQrEOGb")))  //Brutal diff
        {
            StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, "RNNmQrEOGb"));
            int prev_Score_Brutal = int.Parse(reader.ReadLine());
            reader.Close();
            highScoreBrutal.text = prev_Score_Brutal.ToString();
            PlayerPrefs.SetInt("_PreviousScore_Brutal", prev_Score_Brutal);
        }
        else
        {
            highScoreBrutal.text = "0";
        }
    }

    

    public void StartTheGame()
    {

        // Levels 1 to 3 and any other value, including 0 for a missing key, load GameSimple; only
        // 4 loads GameBrutal.
        switch (PlayerPrefs.GetInt("DifficultyLevel"))
        {
            case 1:
                SceneManager.LoadScene("GameSimple");
                break;

            case 2:
                SceneManager.LoadScene("GameSimple");
                break;

            case 3:
                SceneManager.LoadScene("GameSimple");
                break;

            case 4:
                SceneManager.LoadScene("GameBrutal");
                break;
            default:
                SceneManager.LoadScene("GameSimple");
                break;
        }
    }

    public void AnnoyingBallLink()
    {
        Application.OpenURL("market://details?id=com.talraNia.AnnoyingBall");
    }

    public void DifficultyPanel_Bring()
    {
        panelDiffOpen = true;
        // Moving the panel onto the menu panel's position is what shows it; the flag is set with
        // it so Escape can later send it back.
        panelDiff.transform.position = panelMenu.transform.position;
    }

    public void SettingsPanel_Bring()
    {
        // Same pattern as the difficulty panel: the flag and the position change must stay paired
        // or Escape will quit instead of closing it.
        panelSettOpen = true;
        panelSett.transform.position = panelMenu.transform.position;
    }

    public void DifficultyPanel_Send()
    {
        panelDiff.transform.position = positionHolder.transform.position;
        panelDiffOpen = false;
    }

    public void SettingsPanel_Send()
    {
        panelSett.transform.position = positionHolder.transform.position;
        panelSettOpen = false;
    }

    /// <summary>
    /// Only stores the choice; nothing loads until StartTheGame reads the key.
    /// </summary>
    public void SimpleDiff()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 1);
    }

    public void MediumDiff()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 2);
    }

    public void HardDiff()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 3);
    }
    public void BrutalDiff()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 4);
    }

    public void ResetAllScores()
    {

        int resetScore = 0;
        string path_Simple = "ERisAnnVgX";
        string path_Medium = "PnigEE7ZTV";
        string path_Hard = "qDzYBTolkr";
        string path_Brutal = "RNNmQrEOGb";

        // Each file is overwritten with a single line holding 0, the format Update parses, so
        // every high-score label reads 0 from the next frame on.
        StreamWriter writerSimple = new StreamWriter(Path.Combine(Application.persistentDataPath, path_Simple));
        writerSimple.WriteLine(resetScore.ToString());
        writerSimple.Close();

        StreamWriter writerMedium = new StreamWriter(Path.Combine(Application.persistentDataPath, path_Medium));
        writerMedium.WriteLine(resetScore.ToString());
        writerMedium.Close();

        StreamWriter writerHard = new StreamWriter(Path.Combine(Application.persistentDataPath, path_Hard));
        writerHard.WriteLine(resetScore.ToString());
        writerHard.Close();

        StreamWriter writerBrutal = new StreamWriter(Path.Combine(Application.persistentDataPath, path_Brutal));
        writerBrutal.WriteLine(resetScore.ToString());
        writerBrutal.Close();
    }

    public void SoundOnAndOff()
    {
        // Any stored value other than 1 or 0, such as 7, becomes 1, so an unexpected value
        // switches sound on.
        if(PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            PlayerPrefs.SetInt("SoundOnOff", 0);
        }
        else if(PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            PlayerPrefs.SetInt("SoundOnOff", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundOnOff", 1);
        }
    }

    public void ShareTheGame()
    {
        // Builds an Android send intent carrying plain text and opens the system chooser from the
        // current Unity activity; the AndroidJavaClass calls need an Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "You must try this brand new game.  \n https://play.google.com/store/apps/details?id=com.TalraNia.BrainTeaser");
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", chooser);
    }

    public void RateTheGame()
    {
        Application.OpenURL("market://details?id=com.TalraNia.BrainTeaser");
    }

    /*** AD Test  ***/
    public void DenemeReklam()
    {
        // Loads the named scene, which must be included in the build settings for the load to
        // succeed.
        SceneManager.LoadScene("Deneme");
    }
}
