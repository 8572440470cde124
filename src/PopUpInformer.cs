using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the texts of the shared level pop-up and chooses its buttons. The play version shows the
/// target and the life bet with the play button. The failed version shows the back button instead.
/// It also sets the small message line, and it shows a purchase confirmation after hiding the shop
/// panel.
/// </summary>
public class PopUpInformer : MonoBehaviour {
    public Text Level_Number;
    public Text Text_belowLevelNumber;
    public Text life_Number;
    public Text InformationTab;
    public GameObject _playButton, _backButton;
    //FailedMessage
    //Level Number Failed
    //Small Message
    //Information To Display

    public Text SmallpopupMessage;
    public GameObject Purchase_Pop_Up_Box;
    public Text Purchase_Message_Text;

	// Use this for initialization
	void Start () {
	
	}
	

    //Level Failed Messages are set
    public void LevelFailed(string level_text, string FailedMessage, string short_message,string info_message)
    {
        Level_Number.text = "" + level_text;
        Text_belowLevelNumber.text = "" + FailedMessage;
        life_Number.text = "" + short_message;
        InformationTab.text = "" + info_message;
        // On failure only the back button is shown, the reverse of GeneralLevelPlayMessage.
        _playButton.SetActive(false);
        _backButton.SetActive(true);
    }
    //Out Of Moves Pop Up
    public void OutOfMoves(string Message)
    {

        SmallpopupMessage.text = "" + Message;
    }
    public void OutOfCoins(string Message)
    {
        SmallpopupMessage.text = "" + Message;
    }


    public void PurchaseMessage(string Message)
    {
        // The shop panel is closed before the confirmation box opens, and a coin sound plays after
        // the message is set.
        FindObjectOfType<TriviaManager>().gameObjectPanels.ShopPanel.SetActive(false);
        Purchase_Pop_Up_Box.SetActive(true);
        Purchase_Message_Text.text = "" + Message;
        FindObjectOfType<TriviaManager>().PlayCoinsAddedSound();
    }

    public void GeneralLevelPlayMessage(string level_text, string target, int life_take, string info_message)
    {
        Level_Number.text = "" + level_text;
        Text_belowLevelNumber.text = "" + target;
        // button_Listener passes 1 here, so the text reads "Betting 1 Life to Play".
        life_Number.text = "Betting "+life_take+" Life to Play";
        InformationTab.text = "" + info_message;
        _playButton.SetActive(true);
        _backButton.SetActive(false);
    }
}
