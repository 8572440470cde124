// The console start: plays the engine's part. It builds the scene as the scene file would hold
// it, loads it through the engine stand-in, then reads commands, one a line, until input ends:
//   click NAME                  press the button NAME
//   call NAME METHOD [ARG...]   call a public method of the object NAME or of its components
//   wait SECONDS                run frames of 1/30 s for that long
// After the load and after each command it runs one frame and prints the screen.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame lasts 1/30 s, so "wait 2" runs Math.Round(2 / 0.0333) = 60 frames, "wait 0.01"
    /// rounds to 0 frames, and a negative wait runs none.
    /// </summary>
    const float frame = 1f / 30f;

    public static void Main()
    {
        // The scene is passed as a method rather than built here, so that Application.LoadLevel
        // can build it again through Engine.Reload; Load gives Awake and OnEnable only, and Start
        // comes with the first frame stepped by ShowScreen.
        Engine.Load(BuildScene);
        ShowScreen();
        string line;
        // ReadLine gives null once input ends, which is the only way out of the loop; in the tests
        // that is after the last command string.
        while ((line = Console.ReadLine()) != null)
        {
            // A quoted run becomes one word with its quotes trimmed, so `call GameManager
            // LevelFailed "Level 2" Failed` splits into call, GameManager, LevelFailed, Level 2
            // and Failed; a blank line gives no words and is skipped with no frame and no screen.
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (words.Length == 0)
                continue;
            try
            {
                // Methods reached by reflection in RunCommand throw a TargetInvocationException
                // that wraps the script's own exception, which is why the handler below prefers
                // InnerException.
                RunCommand(words);
            }
            catch (Exception e)
            {
                // As the engine does, a script's error is told and the game goes on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            // The screen is printed even after an error or an unknown command, so every command
            // line leaves exactly one screen behind.
            ShowScreen();
        }
    }

    static void RunCommand(string[] words)
    {
        // The name is looked up among all objects, inactive ones included, and the first created
        // wins on a duplicate; for "wait" the second word is a number and the target goes unused.
        GameObject target = words.Length > 1 ? Engine.objects.FirstOrDefault(g => g.name == words[1]) : null;
        // Any other word count for "wait" matches no branch and ends in "unknown command or name".
        if (words[0] == "wait" && words.Length == 2)
        {
            for (int i = (int)Math.Round(float.Parse(words[1]) / frame); i > 0; i--)
                Engine.Step(frame);
        }
        else if (words[0] == "click" && target != null)
        {
            Button button = target.GetComponent<Button>();
            // Clicking a hidden object, one without a Button or a disabled button does nothing and
            // prints nothing, unlike an unknown name, which falls through to the message below.
            if (target.activeInHierarchy && button != null && button.interactable)
                button.onClick.Invoke();
        }
        else if (words[0] == "call" && target != null && words.Length > 2)
        {
            // The GameObject itself is searched first, then its components in the order they were
            // added, Transform first; only public methods count, matched by name and parameter
            // count, and the first match is taken. For example, "call LevelInformer SetActive
            // True" finds GameObject.SetActive(bool).
            var call = new object[] { target }.Concat(target.components)
                .SelectMany(o => o.GetType().GetMethods().Where(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3).Select(m => (o, m)))
                .FirstOrDefault();
            // With no match, FirstOrDefault gives the default tuple, whose m is null.
            if (call.m == null)
                Console.WriteLine("unknown method: " + words[2]);
            else
                call.m.Invoke(call.o, call.m.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 3], p.ParameterType)).ToArray());
        }
        else
        {
            Console.WriteLine("unknown command or name: " + string.Join(" ", words));
        }
    }

    static void ShowScreen()
    {
        // One frame runs before printing, so that what the last command started (Start, due Invoke
        // calls, LateUpdate) is already shown.
        Engine.Step(frame);
        Console.WriteLine("--");
        // Objects are listed in creation order, so the screen follows the order of BuildScene, and
        // inactive objects and their children are left out.
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Image image = g.GetComponent<Image>();
            // Only objects that have a Text, a Button or an Image are printed. Newlines are
            // written as \n to keep each object on one line, a disabled button adds " disabled",
            // and a non-white image adds its colour, such as " RGBA(0.5, 0.5, 0.5, 1)".
            if (text != null || button != null || image != null)
                Console.WriteLine(PathOf(g) + (text != null ? ": " + text.text.Replace("\n", "\\n") : "")
                    + (button != null && !button.interactable ? " disabled" : "")
                    + (image != null && image.color != Color.white ? " " + image.color : ""));
        }
    }

    static string PathOf(GameObject g)
    {
        // The path is built recursively from the root, as in "LevelScreen/Level3/Star1".
        return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent == null ? null : parent.transform;
        // A new object starts active, so SetActive(true) here changes nothing; SetActive(false)
        // hides it before any of its behaviours can wake.
        g.SetActive(active);
        return g;
    }

    static Text MakeText(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject MakeButton(string name, GameObject parent, Action click)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<Button>().onClick.AddListener(click);
        return g;
    }

    /// <summary>
    /// The scene as the scene file would hold it. Menu comes first, so that a first launch seeds
    /// the lives before LevelManager.Awake reads them.
    /// </summary>
    static void BuildScene()
    {
        GameObject menu = Make("Menu", null);
        MainMenuManager mainMenu = menu.AddComponent<MainMenuManager>();
        menu.AddComponent<AudioSource>();
        mainMenu.Level_num = MakeText("MenuLevel", menu);
        mainMenu.Number_lives = MakeText("MenuLives", menu);
        // The clip's name is what AudioSource.PlayOneShot prints, giving "sound: click".
        mainMenu._sfxButtonClick = new AudioClip { name = "click" };
        MakeButton("PlayButton", menu, mainMenu.Play);
        MakeButton("MoreGamesButton", menu, mainMenu.MoreGames);
        MakeButton("RateButton", menu, mainMenu.RateMe);
        MakeButton("ReloadButton", menu, mainMenu.Reload);
        MakeButton("FacebookButton", menu, mainMenu.FBLogin);
        MakeButton("MailButton", menu, mainMenu.MailSend);

        // The three managers share this one object, so "call GameManager NAME" reaches the public
        // methods of any of them, and GetComponent<AudioSource> on any of them finds the one
        // source added here.
        GameObject manager = Make("GameManager", null);
        TriviaManager tvm = manager.AddComponent<TriviaManager>();
        LevelManager levels = manager.AddComponent<LevelManager>();
        PopUpInformer popUp = manager.AddComponent<PopUpInformer>();
        manager.AddComponent<AudioSource>();
        mainMenu.Tvm = tvm;
        tvm._sfxButtonClick = mainMenu._sfxButtonClick;
        tvm._sfxCoinsAdded = new AudioClip { name = "coins added" };
        levels.MenuScreen = menu;
        levels.MinLevelPassNumber = new int[] { 2, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1 };
        levels.Give_Life_in = 300;

        // LevelScreen, LevelInformer, PurchasePopUp, Shop, PlayScene and CoinReward are created
        // inactive; their behaviours get no Awake or OnEnable at load, only when a command or a
        // script activates them.
        GameObject levelScreen = Make("LevelScreen", null, false);
        mainMenu.LevelScene = levelScreen;
        levels.LevelScreen = levelScreen;
        levels.CoinCounter = MakeText("Coins", levelScreen);
        levels.LifeCounter = MakeText("Lives", levelScreen);
        levels.NextLifeIn = MakeText("NextLife", levelScreen);
        // There is one button for each GameLevels value, named by the enum name, such as Level3,
        // which is what "click Level3" looks up, and each button has three Star children.
        foreach (LevelButtonManager.GameLevels level in Enum.GetValues<LevelButtonManager.GameLevels>())
        {
            GameObject button = Make(level.ToString(), levelScreen);
            button.AddComponent<Image>();
            LevelButtonManager levelButton = button.AddComponent<LevelButtonManager>();
            levelButton.gameLevel = level;
            button.AddComponent<Button>().onClick.AddListener(levelButton.LevelClick);
            for (int star = 1; star <= 3; star++)
                Make("Star" + star, button).AddComponent<Image>();
        }
        MakeButton("BackButton", levelScreen, levels.BacktoMainMenu);

        GameObject informer = Make("LevelInformer", null, false);
        levels.GamePlay_Informer = informer;
        popUp.Level_Number = MakeText("InformerLevel", informer);
        popUp.Text_belowLevelNumber = MakeText("InformerTarget", informer);
        popUp.life_Number = MakeText("InformerLives", informer);
        popUp.InformationTab = MakeText("InformerInfo", informer);
        popUp._playButton = MakeButton("InformerPlay", informer, levels.PLayButtonClick);
        popUp._backButton = MakeButton("InformerBack", informer, levels.Close_Level_Informer);
        MakeButton("InformerClose", informer, levels.Close_Level_Informer);

        // SmallPopUp has no parent and stays active, so every screen prints its line, as
        // "SmallPopUp: " while its text is empty.
        popUp.SmallpopupMessage = MakeText("SmallPopUp", null);
        popUp.Purchase_Pop_Up_Box = Make("PurchasePopUp", null, false);
        popUp.Purchase_Pop_Up_Box.AddComponent<Image>();
        popUp.Purchase_Message_Text = MakeText("PurchaseText", popUp.Purchase_Pop_Up_Box);

        GameObject shop = Make("Shop", null, false);
        shop.AddComponent<Image>();
        tvm.gameObjectPanels = new TriviaManager.GameObjectPanels { ShopPanel = shop };

        levels.PLayScene = Make("PlayScene", null, false);
        tvm.QuestionText = MakeText("Question", levels.PLayScene);

        GameObject reward = Make("CoinReward", null, false);
        ShineEffect shine = reward.AddComponent<ShineEffect>();
        shine.coin_amount = 50;
        shine.Coin_machine = MakeText("CoinCount", reward);
    }
}
