/*
 * Runs the main menu. Each time it is enabled it seeds first-run values and shows the stored life
 * count and the next level. Its button handlers open the level screen, show an ad, open the store
 * page, a social page or a support mail, or wipe all saved data.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuManager : MonoBehaviour
{
    public Text Level_num;
    public GameObject LevelScene;
    public TriviaManager Tvm;
    public Text Number_lives;
    public AudioClip _sfxButtonClick;
    
    private int bannerId1;


    void OnEnable()
    {

		bannerId1 = 0;
       // 1st time should be set 0
 
        if (!PlayerPrefs.HasKey("firstTime"))
        {
            PlayerPrefs.SetInt("InGameCoins",100);
            PlayerPrefs.SetInt("LifeCount", 5);
            PlayerPrefs.SetInt("firstTime", 1);

        }
        Number_lives.text = "" + PlayerPrefs.GetInt("LifeCount");
        // The stored LevelValue is shown plus one, so a stored 0 reads as 1.
        Level_num.text = "" + (PlayerPrefs.GetInt("LevelValue") + 1);
    }
    public void Play()
    {
        LevelScene.SetActive(true);
        Tvm.PlayClickSound();
        gameObject.SetActive(false);
    }
    public void MoreGames()
    {

        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
    }
    public void RateMe()
    {
        string url = "market://details?id=com.example.IQtrivia";
        Application.OpenURL(url);
        GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
    }
    public void Reload()
    {
        GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
        // Deleting every key also removes "firstTime", so when the scene reloads OnEnable runs the
        // first-run setup again.
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void FBLogin()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
        GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
    }

    public void MailSend()
    {
        string email = "support@studio.example";
       // The OS and device model are added to the subject after a space. The subject
       // is URI-escaped so spaces and the ampersand do not break the mailto query.
       string subject = "Support for IQ Genius: True & False Facts " + SystemInfo.operatingSystem + " " + SystemInfo.deviceModel;
       Application.OpenURL("mailto:" + email + "?subject=" + System.Uri.EscapeDataString(subject));
       GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
    }

}
