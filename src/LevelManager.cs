/*
 * Tracks the player's lives, which are stored in PlayerPrefs under "LifeCount", and refills them
 * with a Timer that ticks once per second while the count is below 5. Awake starts the timer if
 * lives are short. TakeLife sets flag, and LateUpdate restarts the timer from that flag once it is
 * no longer running. A level button calls button_Listener, which stores the level and shows the
 * pop-up. PLayButtonClick then spends one life and starts the game.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour
{
    public Text CoinCounter;
    public Text LifeCounter;
    public Text NextLifeIn;
    public Text TipSlider;

    public int life_count;
    public int level_c;
    public int Give_Life_in;
    int timer_counter;
    public bool flag;
    public TriviaManager tvm;
    public GameObject GamePlay_Informer;

    public GameObject LevelScreen;
    public GameObject MenuScreen;
    public GameObject PLayScene;

    public PopUpInformer pop_up;

    /// <summary>
    /// Number of wrong answers allowed for each level, indexed from 0. It is saved as
    /// "MaxFailedAnswer", and 10 minus it is shown as the target.
    /// </summary>
    public int[] MinLevelPassNumber;
    //#Layer Setup
    void Awake()
    {
        
        tvm = FindObjectOfType<TriviaManager>(); // Main Script Class
        pop_up = GetComponent<PopUpInformer>();
        life_count = PlayerPrefs.GetInt("LifeCount");
        LifeCounter.text = "" + (life_count);
        timer_counter = Give_Life_in;
        if (life_count < 5)
            InvokeRepeating("Timer", 1.00f, 1.0f);
        else
            NextLifeIn.text = "FULL LIFE, Enjoy !";

    }


    void LateUpdate()
    {
       
        LifeCounter.text = "" + (life_count);
        CoinCounter.text = PlayerPrefs.GetInt("InGameCoins")+" Coins";
        
       
        if (!IsInvoking("Timer"))
        {
            if (flag)
            {
                // Clearing flag first means one TakeLife call restarts the timer only once,
                // however many frames pass.
                flag = false;
                InvokeRepeating("Timer", 1.00f, 1.0f);
            }
        }

    }

    public void  Timer()
    {
       
               // Reloads the count from PlayerPrefs on each tick, so changes made elsewhere show
               // up within one second. A life is only given when the countdown hits 0 and the
               // count is below 5.
               life_count = PlayerPrefs.GetInt("LifeCount");
               if (life_count < 5)
               {
               
                NextLifeIn.text = "" + Clocker(timer_counter); // will display string format counter
                    LifeCounter.text = "" + PlayerPrefs.GetInt("LifeCount");
                    // Example: with Give_Life_in at 300, the first tick shows 05:00. After 300
                    // ticks the counter reaches 0, one life is added and the counter goes back to
                    // 300.
                    timer_counter--;
                    if (timer_counter == 0)
                    {
                        GiveLife(1);
                        timer_counter = Give_Life_in;

                    }

               }
               else
               {
                    NextLifeIn.text = "FULL LIFE, Enjoy !";
                }

                

           
        
    }
    int ss;
    int mm;
   string ssw;
   string mmw;
    //Create the Time String to be Displayed on Screen
    public string Clocker(int time)
    {

        // Example: 125 seconds gives ss 5 and mm 2, and both get a leading zero, so the text is
        // "NEXT LIFE IN - 02:05".
        ss = time % 60;

        if (ss < 10)
        {
            ssw = "0" + ss.ToString("0");
        }
        else
        {
            ssw = "" + ss.ToString("0");
        }

        mm = time / 60;

        if (mm < 10)
        {
            mmw = "0" + mm.ToString("0");
        }
        else
        {
            mmw = "" + mm.ToString("0");
        }

        return ("NEXT LIFE IN - " + (mmw + ":" + ssw)); 



    }

    /** Give Life When needed **/
    public void GiveLife(int value)
    {
        PlayerPrefs.SetInt("LifeCount", PlayerPrefs.GetInt("LifeCount") + value);
        LifeCounter.text = "" + PlayerPrefs.GetInt("LifeCount");
        if (life_count == 5)
        {
            NextLifeIn.text = "FULL LIFE, Enjoy !";
            CancelInvoke("Timer");
        }

    }

    public void BacktoMainMenu()
    {
        tvm.PlayClickSound();
        MenuScreen.SetActive(true);
        LevelScreen.SetActive(false);
        // An interstitial ad is requested each time the player goes back to the main menu.
        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        
    }

    /** Take Life when needed **/
    public void TakeLife(int value)
    {
          // Only the stored value changes here; in this class life_count is reloaded from storage
          // only in Awake and Timer.
          PlayerPrefs.SetInt("LifeCount", PlayerPrefs.GetInt("LifeCount") - value);
         
            flag = true;
     
    }

    public void button_Listener(int level)
    {
      
            if (life_count > 0)
            {


                int MinPasses;

                
                   
                 level_c = level;
                    tvm.PlayClickSound();
                    GamePlay_Informer.SetActive(true);
                // Example: if MinLevelPassNumber[2] is 2, the pop-up for "Level 3" asks the player
                // to clear 8 of 10 questions.
                MinPasses = 10 - MinLevelPassNumber[level];
                PlayerPrefs.SetInt("MaxFailedAnswer",MinLevelPassNumber[level]);

                pop_up.GeneralLevelPlayMessage("Level " + (level + 1), "Target\nClear " + MinPasses + " Questions", 1,"10 Answers : 3 Stars \n9 Answers: 2 Stars\n8 Answers : 1 Star");
                
             

            }
            else
            {
                // With no lives left, the shop panel opens instead of the level pop-up.
                tvm.gameObjectPanels.ShopPanel.SetActive(true);
            }
        
       

    }

    public void Close_Level_Informer()
    {
        tvm.PlayClickSound();
        GamePlay_Informer.SetActive(false);
    }
    /** Start the Game and Take One Life **/
    public void PLayButtonClick()
    {
        tvm.PlayClickSound();
        TakeLife(1);
        LevelScreen.SetActive(false);
        GamePlay_Informer.SetActive(false);
        PLayScene.SetActive(true);

        // Passes 10 times the stored level index, so index 2 gives 20, in line with the 10 answers
        // per level named in the pop-up.
        tvm.StartGame(level_c * 10);
    }
}
