/*
 * Runs the main menu scene. String commands from UI buttons switch between the menu,
 * create-player, level-select, store, quit and loading panels. The player can browse, buy and pick
 * one of seven fighters, with progress kept in PlayerPrefs. Update turns the shown fighter into
 * stamina, defense and power values, and SelectLevel picks opponent stats and a random enemy name.
 * Both write static fields that keep their values when LoadCurrentLevel loads the next scene, so
 * the fight scripts can read them there.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuScripting : MonoBehaviour {

    /// <summary>
    /// Shown and hidden together with MainMenuPanel; CPBG does the same with CreatePlayerPanel.
    /// </summary>
    public GameObject MMBG;
    public GameObject CPBG;
    public GameObject MainMenuPanel;
    public GameObject CreatePlayerPanel;
    public GameObject LevelSelectionPanel;
    public GameObject QuitPanel;
    public GameObject InAppPanel;
    public GameObject LoadingPanel;
    public GameObject Models;
    public GameObject MusicButton;
    public GameObject SelectButton;
    public GameObject BuyButton;
    public GameObject PrevButton;
    public GameObject NextButton;
    public GameObject LevelContent;
    public GameObject TempText;
    public Image PStaminaBar;
    public Image PDefenseBar;
    public Image PPowerBar;
    public Image LoadingBar;
    public Text ModelCost;
    public Text TotalCoins;
    public Text Nationality;
    /// <summary>
    /// Index 0 is shown while music is on and index 1 while it is off.
    /// </summary>
    public Sprite[] musicOnOff;
    public Sprite[] Flags;
    /// <summary>
    /// CoinReward is indexed by level number minus one. ModelsCostInt is indexed by fighter, and an
    /// entry is set to 0 once that fighter is owned, so the cost label then reads 0.
    /// </summary>
    public int[] CoinReward;
    public int[] ModelsCostInt;
    /// <summary>
    /// Indexed by Rvalue in SelectLevel, so it needs at least eight entries.
    /// </summary>
    public string[] EnemyNames;
    public string[] Nationalities;
    public InputField PlayerName;
    public Scrollbar flagValue;
    public Scrollbar LevelValue;
    /// <summary>
    /// These statics outlive scene loads; Start overwrites isFirstTime from the saved "IsFirstTime"
    /// flag.
    /// </summary>
    public static bool isFirstTime = true;
    public static bool Music = true;
    public static int currentPlayer;
    /// <summary>
    /// Fighter and opponent stats lie in 0..1; PlayerScripting scales the player values into
    /// damage, health and stamina regeneration.
    /// </summary>
    public static int currentlevel = 1;
    public static int currentEnemy;
    public static float currentPStamina = 1;
    public static float currentPPower = 1;
    public static float currentPDefense = 1;
    public static float currentEStamina = 1;
    public static float currentEPower = 1;
    public static float currentEDefense = 1;
    public static int currentCoins = 1;
    public static string EnemyName;
    /// <summary>
    /// Mirrors the saved "FlagNo" key; Done maps it to a scroll position.
    /// </summary>
    public static int Flagno;
    public string url;
    /// <summary>
    /// Index of the fighter now shown, matching a child of Models.
    /// </summary>
    int ModelIndex;
    int firstTime;
    float setflag;
    float setlevel;
    /// <summary>
    /// Random enemy index, redrawn every frame in Update and read by SelectLevel.
    /// </summary>
    int Rvalue;
    public UnityEngine.UI.ScrollRect flagRect;
    public UnityEngine.UI.ScrollRect LevelRect;
    string temp;

    /// <summary>
    /// Called through Invoke from Start 0.2 s later, applying the position SelectLevel last saved.
    /// With no saved value, GetFloat returns 0, which is the left end.
    /// </summary>
    void RestoreLevelScroll()
    {
        LevelRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat("LevelValue");
    }
    void Start()
    {
       
		GameManagerScripting.OneTimeRevive = false;
        print(isFirstTime);
        // GetInt returns 0 when the key is missing, so a fresh install takes the first branch and
        // saves 1.
        firstTime = PlayerPrefs.GetInt("IsFirstTime");
        if (firstTime == 0)
        {
            print("1sttime");

            PlayerPrefs.SetInt("IsFirstTime", 1);
            isFirstTime = true;
            PlayerPrefs.SetString("Name", "Name");
        }
        else if(firstTime == 1)
            isFirstTime = false;

        Flagno = PlayerPrefs.GetInt("FlagNo");
        // setflag is seeded from the saved value too, so Done keeps it when Flagno is outside
        // 0..14.
        flagRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat("FlagValue");
        setflag = PlayerPrefs.GetFloat("FlagValue");
        Invoke("RestoreLevelScroll", 0.2f);
        PlayerName.text = PlayerPrefs.GetString("Name");
        Nationality.text = PlayerPrefs.GetString("FlagName");
        AudioListener.pause = !Music;
        MusicButton.GetComponent<Button>().image.sprite = Music ? musicOnOff[0] : musicOnOff[1];
        
       
        // Returning with isNext set skips the main menu and opens level selection directly.
        if (GameManagerScripting.isNext)
        {
            MainMenuPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
            AdsManager.Instance.Nativealargedestroy();
        }
        // ModelIndex still holds its default 0 here, because it is only loaded from prefs further
        // down.
        if (PlayerPrefs.GetInt("Models" + ModelIndex) == 1)
        {
            BuyButton.SetActive(false);
            ModelsCostInt[ModelIndex] = 0;
        }
        // Unlocks buttons 0 through the saved "Levels" value inclusive; for example, Levels = 3
        // enables four buttons, and a missing key still enables the first.
        for (int i = 0; i <= PlayerPrefs.GetInt("Levels"); i++)
        {
            LevelContent.transform.GetChild(i).GetComponent<Button>().interactable = true;
        }

        // Resets the time scale in case a slowed or paused scene led back here.
        Time.timeScale = 1;
        // Always true at this point, so fighter 0 is marked owned on every Start.
        if (ModelIndex <= 0)
        {
            PlayerPrefs.SetInt("Models" + 0, 1);
            ModelIndex = 0;
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        // Zeroes the cost of every owned fighter among the seven, so the label shows 0 for them.
        for (int i = 0; i < 7; i++)
        {
            if (PlayerPrefs.GetInt("Models" + i) == 1)
            {
                BuyButton.SetActive(false);
                ModelsCostInt[i] = 0;
            }
        }
        // The saved selection drives both the shown child and currentPlayer, which PlayerScripting
        // reads.
        ModelIndex = PlayerPrefs.GetInt("ModelIndex");
        currentPlayer = PlayerPrefs.GetInt("ModelIndex");
        Models.transform.GetChild(ModelIndex).gameObject.SetActive(true);
        // As in Next, Next is disabled on fighter 6, the last child of Models.
        NextButton.GetComponent<Button>().interactable = ModelIndex < 6;
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.Nativealargedestroy();
    }

    void Update()
    {
        // Logs the level list scroll position every frame.
        print(LevelRect.GetComponent<ScrollRect>().horizontalNormalizedPosition);
		if (!isFirstTime){
			TempText.SetActive(false);
		}
         
        if(LoadingPanel.activeSelf)
        LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, 1, Time.deltaTime);
        
        // Integer Random.Range excludes the upper bound, giving 0..7.
        Rvalue = Random.Range(0,8);

        // Re-read every frame, so purchases show up without further calls.
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
		ModelCost.text = ModelsCostInt[ModelIndex].ToString();
        #region Player
		// Fixed stat table per fighter; for example, fighter 1 gives power 0.7, which
		// PlayerScripting turns into 7 damage. An index outside 0..6 keeps the previous values.
		if (ModelIndex == 0)
		{
			currentPStamina = 0.5f;
			currentPDefense = 0.6f;
			currentPPower = 0.45f;
		}else if (ModelIndex == 1)
		{
			currentPStamina = 0.4f;
			currentPDefense = 0.5f;
			currentPPower = 0.7f;
		}else if (ModelIndex == 2)
		{
			currentPStamina = 0.75f;
			currentPDefense = 0.45f;
			currentPPower = 0.55f;
		}else if (ModelIndex == 3)
		{
			currentPStamina = 0.45f;
			currentPDefense = 0.75f;
			currentPPower = 0.65f;
		}else if (ModelIndex == 4)
		{
			currentPStamina = 0.75f;
			currentPDefense = 0.75f;
			currentPPower = 0.75f;
		}else if (ModelIndex == 5)
		{
			currentPStamina = 0.85f;
			currentPDefense = 0.75f;
			currentPPower = 0.8f;
		}else if (ModelIndex == 6)
		{
			currentPStamina = 1f;
			currentPDefense = 1f;
			currentPPower = 1f;
		}
		PStaminaBar.fillAmount = currentPStamina;
		PDefenseBar.fillAmount = currentPDefense;
		PPowerBar.fillAmount = currentPPower;
        #endregion
    }

    /// <summary>
    /// Receives the command string from UI button events; an unknown string does nothing.
    /// </summary>
    public void Buttons(string btn)
    {
        if (btn == "Play")
        {
            // Players who have not yet made a profile go to create-player first; everyone else
            // goes straight to level selection.
            if (isFirstTime)
            {
                flagRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat("FlagValue");
                MMBG.SetActive(false);
                MainMenuPanel.SetActive(false);
                CPBG.SetActive(true);
                CreatePlayerPanel.SetActive(true);
            }
            else if (!isFirstTime)
            {
                MMBG.SetActive(false);
                MainMenuPanel.SetActive(false);
                LevelSelectionPanel.SetActive(true);
                Models.SetActive(false);
				TempText.SetActive(false);
            }

        }else if (btn == "Edit")
        {
            flagRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat("FlagValue");
            MainMenuPanel.SetActive(false);
            MMBG.SetActive(false);
            CPBG.SetActive(true);
            CreatePlayerPanel.SetActive(true);
            
        }
        else if(btn == "Share")
        {


        }
        else if(btn == "Rate")
        {
            // Opens the url field set in the Inspector.
            Application.OpenURL(url);

        }
        else if (btn == "Music")
        {
            // Music is only kept in a static and is not written to prefs; AudioListener.pause
            // mutes all scene audio.
            Music = !Music;
            AudioListener.pause = !Music;
            MusicButton.GetComponent<Button>().image.sprite = Music ? musicOnOff[0] : musicOnOff[1];

        }
        else if(btn == "Store")
        {
            InAppPanel.SetActive(true);
            Models.SetActive(false);
        }
        else if(btn == "ExitStore")
        {
            InAppPanel.SetActive(false);
            Models.SetActive(true);
        }
        else if(btn == "Exit")
        {

            
            // Shows an ad and opens the quit panel; "No" undoes the panel switch and removes the
            // large native ad.
            AdsManager.Instance.ShowAppLovin();
            QuitPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
            Models.SetActive(false);
            AdsManager.Instance.nativeaddLarge();

        }
        else if(btn == "Yes")
        {
            Application.Quit();
            Models.SetActive(false);

        }
        else if(btn == "No")
        {
            QuitPanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            MMBG.SetActive(true);
            Models.SetActive(true);
            AdsManager.Instance.Nativealargedestroy();
        }
        else if(btn == "BackToMM")
        {
            MMBG.SetActive(true);
            MainMenuPanel.SetActive(true);
            LevelSelectionPanel.SetActive(false);
            Models.SetActive(true);
            AdsManager.Instance.ShowAppLovin();
        }
        else if(btn == "Done")
        {
            
            // Finishing the first profile leads on to level selection and clears isFirstTime;
            // later edits return to the main menu.
            if (isFirstTime)
            {
                CPBG.SetActive(false);
                CreatePlayerPanel.SetActive(false);
                LevelSelectionPanel.SetActive(true);
                Models.SetActive(false);
                isFirstTime = false;
            }
            else if (!isFirstTime)
            {
                MainMenuPanel.SetActive(true);
                MMBG.SetActive(true);
                CPBG.SetActive(false);
                CreatePlayerPanel.SetActive(false);
            }

            currentPlayer = ModelIndex;
            PlayerPrefs.SetString("Name", PlayerName.text);
            // Maps each of flags 0..14 to the horizontal scroll position that centers it; for
            // example, Flagno 7 gives 0.52.
            if(Flagno == 0)
            {
                setflag = 0;
            }else if (Flagno == 1)
            {
                setflag = 0.06f;
            }else if (Flagno == 2)
            {
                setflag = 0.14f;
            }else if (Flagno == 3)
            {
                setflag = 0.208f;
            }else if (Flagno == 4)
            {
                setflag = 0.275f;
            }
            else if (Flagno == 5)
            {
                setflag = 0.35f;
            }
            else if (Flagno == 6)
            {
                setflag = 0.43f;
            } else if (Flagno == 7)
            {
                setflag = 0.52f;
            }else if (Flagno == 8)
            {
                setflag = 0.57f;
            }
            else if (Flagno == 9)
            {
                setflag = 0.65f;
            }
            else if (Flagno == 10)
            {
                setflag = 0.71f;
            }else if (Flagno == 11)
            {
                setflag = 0.796f;
            }
            else if (Flagno == 12)
            {
                setflag = 0.86f;
            }
            else if (Flagno == 13)
            {
                setflag = 0.93f;
            }
            else if (Flagno == 14)
            {
                setflag = 1f;
            }
            PlayerPrefs.SetFloat("FlagValue", setflag);
           
            // Reapplies the saved position so the list snaps to the chosen flag.
            flagRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat("FlagValue");
        }
        else if(btn == "Next")
        {
            ModelIndex += 1;
            print(ModelIndex);
            // After the step, an index of 6, the last fighter, disables Next.
            if(ModelIndex > 5)
            {
                NextButton.GetComponent<Button>().interactable = false;
            }

            PrevButton.GetComponent<Button>().interactable = true;
            // Shows the new fighter and hides the previous one, so exactly one child stays active.
            Models.transform.GetChild(ModelIndex).gameObject.SetActive(true);
            Models.transform.GetChild(ModelIndex - 1).gameObject.SetActive(false);

            

            if (PlayerPrefs.GetInt("Models" + ModelIndex) == 1)
            {
                BuyButton.SetActive(false);
                SelectButton.SetActive(true);
                // An owned fighter is saved as the selection as soon as it is browsed to.
                PlayerPrefs.SetInt("ModelIndex",ModelIndex);
            }
            else
            {
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
                ModelCost.text =    ModelsCostInt[ModelIndex].ToString();
            }
            
        }
        else if(btn == "Prev")
        {
            ModelIndex -= 1;
            print(ModelIndex);
            // Clamps at fighter 0, which is always marked owned, and shows a cost of "0".
            if(ModelIndex <= 0)
            {
                PlayerPrefs.SetInt("Models" + 0, 1);
                    
                PrevButton.GetComponent<Button>().interactable = false;

                
                ModelIndex = 0;
                SelectButton.SetActive(true);
                BuyButton.SetActive(false);
                ModelCost.text = ModelIndex.ToString();
            }
            NextButton.GetComponent<Button>().interactable = true;
            Models.transform.GetChild(ModelIndex).gameObject.SetActive(true);
            // Hides the fighter one step to the right, which is the one shown before the step
            // back.
            Models.transform.GetChild(ModelIndex + 1).gameObject.SetActive(false);

            if (PlayerPrefs.GetInt("Models" + ModelIndex) == 1)
            {
                BuyButton.SetActive(false);
                SelectButton.SetActive(true);
                PlayerPrefs.SetInt("ModelIndex", ModelIndex);
            }
            else
            {
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
                ModelCost.text = ModelsCostInt[ModelIndex].ToString();
            }
        }
        else if(btn == "Buy")
        {
            // Buys only when the saved coins cover the cost; for example, 500 coins and a cost of
            // 300 leave 200. Otherwise the store opens.
            if (PlayerPrefs.GetInt("TotalCoins") >= ModelsCostInt[ModelIndex])
            {
                SelectButton.SetActive(true);
                BuyButton.SetActive(false);
                PlayerPrefs.SetInt("Models" + ModelIndex, 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - ModelsCostInt[ModelIndex]);
                PlayerPrefs.SetInt("ModelIndex", ModelIndex);
                // Zeroing the cost makes later buy checks and the cost label treat the fighter as
                // free.
                ModelsCostInt[ModelIndex] = 0;
            }
            else
            {
                InAppPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// flagno must be a valid index into Nationalities; both the name and the number are saved.
    /// </summary>
    public void SelectFlag(int flagno)
    {
        Nationality.text = Nationalities[flagno];
        Flagno = flagno;

        PlayerPrefs.SetString("FlagName", Nationality.text);
        PlayerPrefs.SetInt("FlagNo", flagno);

		TempText.SetActive(false);
    }

    public void SelectLevel(int lvlno)
    {
        // Uses the Rvalue from the latest Update, so the same number picks both the enemy name and
        // currentEnemy.
        EnemyName = EnemyNames[Rvalue];

        currentlevel = lvlno;
        currentEnemy = Rvalue;

        PlayerPrefs.SetInt("LastPlayedLevel", lvlno);
        LoadingPanel.SetActive(true);
		// The scene loads 2 s later, so the rest of this method, which sets stats and prefs, runs
		// first while the loading panel is shown.
		Invoke ("LoadCurrentLevel", 2f);

        // Reward lookup is offset by one; for example, level 3 uses CoinReward[2].
        currentCoins = CoinReward[currentlevel-1];


        print(currentPlayer);


        // Opponent stats per level. Each branch also saves the level list scroll position that
        // RestoreLevelScroll() restores. Level 19 saves none and keeps the previous value.
        if (lvlno == 0)
        {
            currentEStamina = 0.4f;
            currentEDefense = 0.3f;
            currentEPower = 0.4f;

            PlayerPrefs.SetFloat("LevelValue", 0.036f);
        }
        else if (lvlno == 1)
        {
            currentEStamina = 0.5f;
            currentEDefense = 0.5f;
            currentEPower = 0.45f;

            PlayerPrefs.SetFloat("LevelValue", 0.036f);
        }
        else if (lvlno == 2)
        {
            currentEStamina = 0.6f;
            currentEDefense = 0.5f;
            currentEPower = 0.45f;

            PlayerPrefs.SetFloat("LevelValue", 0.10f);
        }
        else if (lvlno == 3)
        {
            currentEStamina = 0.5f;
            currentEDefense = 0.7f;
            currentEPower = 0.45f;

            PlayerPrefs.SetFloat("LevelValue", 0.15f);
        }
        else if (lvlno == 4)
        {
            currentEStamina = 0.6f;
            currentEDefense = 0.4f;
            currentEPower = 0.65f;

            PlayerPrefs.SetFloat("LevelValue", 0.2f);
        }
        else if (lvlno == 5)
        {
            currentEStamina = 0.7f;
            currentEDefense = 0.6f;
            currentEPower = 0.45f;

            PlayerPrefs.SetFloat("LevelValue", 0.25f);
        }
        else if (lvlno == 6)
        {
            currentEStamina = 0.65f;
            currentEDefense = 0.48f;
            currentEPower = 0.68f;

            PlayerPrefs.SetFloat("LevelValue", 0.3f);
        }
        else if (lvlno == 7)
        {
            currentEStamina = 0.54f;
            currentEDefense = 0.66f;
            currentEPower = 0.75f;

            PlayerPrefs.SetFloat("LevelValue", 0.35f);
        }
        else if (lvlno == 8)
        {
            currentEStamina = 0.75f;
            currentEDefense = 0.46f;
            currentEPower = 0.75f;

            PlayerPrefs.SetFloat("LevelValue", 0.41f);
        }
        else if (lvlno == 9)
        {
            currentEStamina = 0.85f;
            currentEDefense = 0.65f;
            currentEPower = 0.65f;
            PlayerPrefs.SetFloat("LevelValue", 0.46f);
        }
        else if (lvlno == 10)
        {
            currentEStamina = 0.75f;
            currentEDefense = 0.75f;
            currentEPower = 0.75f;
            PlayerPrefs.SetFloat("LevelValue", 0.51f);
        }
        else if (lvlno == 11)
        {
            currentEStamina = 0.5f;
            currentEDefense = 0.85f;
            currentEPower = 0.75f;
            PlayerPrefs.SetFloat("LevelValue", 0.56f);
        }
        else if (lvlno == 12)
        {
            currentEStamina = 0.85f;
            currentEDefense = 0.6f;
            currentEPower = 0.75f;
            PlayerPrefs.SetFloat("LevelValue", 0.61f);
        }
        else if (lvlno == 13)
        {
            currentEStamina = 0.55f;
            currentEDefense = 0.69f;
            currentEPower = 0.45f;
            PlayerPrefs.SetFloat("LevelValue", 0.67f);
        }
        else if (lvlno == 14)
        {
            currentEStamina = 0.75f;
            currentEDefense = 0.85f;
            currentEPower = 0.75f;
            PlayerPrefs.SetFloat("LevelValue", 0.72f);

        }
        else if (lvlno == 15)
        {
            currentEStamina = 0.85f;
            currentEDefense = 0.58f;
            currentEPower = 0.85f;
            PlayerPrefs.SetFloat("LevelValue", 0.77f);
        }
        else if (lvlno == 16)
        {
            currentEStamina = 0.75f;
            currentEDefense = 0.85f;
            currentEPower = 0.65f;
            PlayerPrefs.SetFloat("LevelValue", 0.835f);
        }
        else if (lvlno == 17)
        {
            currentEStamina = 0.85f;
            currentEDefense = 0.85f;
            currentEPower = 0.85f;
            PlayerPrefs.SetFloat("LevelValue", 0.88f);
        }
        else if (lvlno == 18)
        {
            currentEStamina = 0.9f;
            currentEDefense = 0.9f;
            currentEPower = 0.9f;
            PlayerPrefs.SetFloat("LevelValue", 0.94f);
        }
        else if (lvlno == 19)
        {
            currentEStamina = 1f;
            currentEDefense = 1f;
            currentEPower = 1f;
        }
		// Shows the large native ad, the top banner and an interstitial while the loading panel
		// runs.
		AdsManager.Instance.nativeaddLarge();         
		AdsManager.Instance.ShowBannerAtTop();
		AdsManager.Instance.ShowInterstitial();         
    }
	public void LoadCurrentLevel()
	{
		// Loads the scene after this one in build order, so the fight scene must follow the menu
		// there.
		Application.LoadLevelAsync(Application.loadedLevel+1);
	}
}
