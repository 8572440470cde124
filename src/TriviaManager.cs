using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The game's main class: holds the panels, plays the shared sounds, awards coins and starts a
/// round. The questions are Resources/Questions.txt, one a line, 10 a level.
/// </summary>
public class TriviaManager : MonoBehaviour
{
    [System.Serializable]
    public class GameObjectPanels
    {
        public GameObject ShopPanel;
    }

    public GameObjectPanels gameObjectPanels;
    public Text QuestionText;
    public AudioClip _sfxButtonClick;
    public AudioClip _sfxCoinsAdded;

    string[] questions;

    void Awake()
    {
        questions = Resources.Load<TextAsset>("Questions").text.Split('\n');
    }

    public void PlayClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(_sfxButtonClick);
    }

    public void PlayCoinsAddedSound()
    {
        GetComponent<AudioSource>().PlayOneShot(_sfxCoinsAdded);
    }

    /** Coins are kept in "InGameCoins" **/
    public void AwardCoins(int amount)
    {
        PlayerPrefs.SetInt("InGameCoins", PlayerPrefs.GetInt("InGameCoins") + amount);
    }

    /// <summary>
    /// question counts from 0, so the round of level index 3 starts at question 30.
    /// </summary>
    public void StartGame(int question)
    {
        QuestionText.text = questions[question];
    }
}
