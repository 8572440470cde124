using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Level select entry attached to each level button. The button's GameObject name must match the
/// PlayerPrefs key prefix, such as "Level3", because both the Unlocked and StarCount keys are built
/// from it.
/// </summary>
public class LevelButtonManager : MonoBehaviour
{
    public LevelManager levelManager;
    public GameObject LevelContainer;



    /// <summary>
    /// Enum order matters: LevelClick maps Level1 to index 0 through Level11 to index 10 in
    /// LevelManager.MinLevelPassNumber, so that array needs at least eleven entries.
    /// </summary>
    public enum GameLevels //Custom Type to handle the level Names
    {
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8,
        Level9,
        Level10,
        Level11
    }

    /// <summary>
    /// Set in the Inspector for each button. It must agree with the GameObject name, or the button
    /// will show one level's lock and stars while opening another level.
    /// </summary>
    public GameLevels gameLevel; //To store the Currently selected Level



	// Use this for initialization
	void OnEnable ()
	{

        // Level 1 is always unlocked, and this runs on every enable, so it comes back even after a
        // PlayerPrefs reset.
        PlayerPrefs.SetInt("Level1Unlocked", 1);

        
        // These references are reassigned on every enable, so any value set in the Inspector is
        // overwritten.
        LevelContainer = this.gameObject;
        levelManager = FindObjectOfType<LevelManager>();
        // Only the presence of the key counts here, not its value, so an "Unlocked" key saved as 0
        // still unlocks the level.
        if (!PlayerPrefs.HasKey(this.gameObject.name + "Unlocked")) // Check whether the current level is Unlocked
        {
          
            LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
            LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

            // The Star1 to Star3 child objects must exist under the button, or FindChild returns
            // null and SetActive throws.
            LevelContainer.transform.FindChild("Star1").gameObject.SetActive(false);
            LevelContainer.transform.FindChild("Star2").gameObject.SetActive(false);
            LevelContainer.transform.FindChild("Star3").gameObject.SetActive(false);


        }
        else
        {
            LevelContainer.GetComponent<Button>().interactable = true; // Discard any changes from Locked Level
            LevelContainer.GetComponent<Image>().color = Color.white;

            // A missing key reads as 0 and shows no stars. A count outside 0 to 3 matches no case,
            // so the stars keep whatever state they had before.
            int starCount = PlayerPrefs.GetInt(this.gameObject.name + "StarCount");
            switch (starCount)
            {
                case 0:
                    LevelContainer.transform.FindChild("Star1").gameObject.SetActive(false);
                    LevelContainer.transform.FindChild("Star2").gameObject.SetActive(false);
                    LevelContainer.transform.FindChild("Star3").gameObject.SetActive(false);
                break;
                case 1:
                    LevelContainer.transform.FindChild("Star1").gameObject.SetActive(true);
                    LevelContainer.transform.FindChild("Star2").gameObject.SetActive(false);
                    LevelContainer.transform.FindChild("Star3").gameObject.SetActive(false);
                break;
                case 2:
                    LevelContainer.transform.FindChild("Star1").gameObject.SetActive(true);
                    LevelContainer.transform.FindChild("Star2").gameObject.SetActive(true);
                    LevelContainer.transform.FindChild("Star3").gameObject.SetActive(false);
                break;
                case 3:
                    LevelContainer.transform.FindChild("Star1").gameObject.SetActive(true);
                    LevelContainer.transform.FindChild("Star2").gameObject.SetActive(true);
                    LevelContainer.transform.FindChild("Star3").gameObject.SetActive(true);
                break;
                

                   
            }

        }

     

	}

    /// <summary>
    /// Runs again on every click. Level 1 opens without any check, and every other level rechecks
    /// its Unlocked key before asking LevelManager to show the play pop-up.
    /// </summary>
    public void LevelClick()
    {
        switch (gameLevel)
        {
            case GameLevels.Level1:
                levelManager.button_Listener(0);
                break;
            case GameLevels.Level2:
                if (PlayerPrefs.HasKey("Level2Unlocked"))
                {
                    levelManager.button_Listener(1);
                }
                else
                {
                    // A locked click only greys and disables the button and opens nothing.
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }
                
                break;
            case GameLevels.Level3:
                if (PlayerPrefs.HasKey("Level3Unlocked"))
                {
                    levelManager.button_Listener(2);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;


            case GameLevels.Level4:
                if (PlayerPrefs.HasKey("Level4Unlocked"))
                {
                    levelManager.button_Listener(3);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level5:
                if (PlayerPrefs.HasKey("Level5Unlocked"))
                {
                    levelManager.button_Listener(4);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level6:
                if (PlayerPrefs.HasKey("Level6Unlocked"))
                {
                    levelManager.button_Listener(5);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level7:
                if (PlayerPrefs.HasKey("Level7Unlocked"))
                {
                    levelManager.button_Listener(6);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level8:
                if (PlayerPrefs.HasKey("Level8Unlocked"))
                {
                    levelManager.button_Listener(7);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level9:
                // Unlike the other levels, a locked Level9 click does nothing at all and leaves
                // the button unchanged.
                if (PlayerPrefs.HasKey("Level9Unlocked"))
                {
                    levelManager.button_Listener(8);
                }

                break;
            case GameLevels.Level10:
                if (PlayerPrefs.HasKey("Level10Unlocked"))
                {
                    levelManager.button_Listener(9);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
            case GameLevels.Level11:
                if (PlayerPrefs.HasKey("Level11Unlocked"))
                {
                    levelManager.button_Listener(10);
                }
                else
                {
                    LevelContainer.GetComponent<Button>().interactable = false; // Disable the button if the current level is Locked
                    LevelContainer.GetComponent<Image>().color = Color.grey; //To show that the current Level is Locked

                }

                break;
          


        }
    }

}
