/*
 * Runs the fight scene. Start resets the shared static flags, fills names, flags and stat bars
 * from MainMenuScripting, and shows the player's entrance model. Each frame Update rerolls random
 * picks, shows the special button on full player stamina, starts the enemy ultimate on full enemy
 * stamina, and on isFail or isComp hides the HUD and schedules the fail or complete panels. UI
 * presses arrive through Buttons and the attack methods, which check the static state of
 * PlayerScripting and EnemyScripting before setting an Animator trigger. OneTimeRevive links
 * Revive and the fail path, so a loss offers one revive per scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScripting : MonoBehaviour {

	/// <summary>
	/// Static, so other scripts read them and they keep their values across scene loads; Start
	/// resets all four.
	/// </summary>
	public static bool isFight, isNext, OneTimeRevive, isFail;

	public int Rvalue,Rvalue2,RFlagV;

	public Image PHealthSlider;
	public Image EHealthSlider;

	public Image PStaminaSlider;
	public Image EStaminaSlider;

	public Image PStaminaVS,PDefenseVS,PPowerVS;
	public Image EStaminaVS,EDefenseVS,EPowerVS;

	public Image PlayerFlag;
	public Image EnemyFlag;

	private float PTHealth,PCHealth;

	public static bool isComp;
	public GameObject MainCam;
	public GameObject FailCam,FailCamPos;
	public GameObject CompCam;
	public GameObject HitSound1,HitSound2,HitSound3,HitSoundFall,HitSoundKO,CrowdApplause,CrowdBoo,TauntComeHere,TauntShh,Tauntbeatyou;
	public GameObject BellSound,Victory,CoinSound;
	public GameObject P1B,P2B,K1B,K2B,PSB;

	public GameObject StaminaBar;

	public GameObject TouchToSkip;

	public SlowMotion slowmotion;
	public GameObject MissionCompletepanel;
	public GameObject MissionFailPanel;
	public GameObject MissionPausePanel;
	public GameObject RevivePanel;
	public GameObject FightPanel;

	public GameObject EntranceCamP,EntranceCamE,FightCam;
	public GameObject EnemyEntrance,PlayerEntrance,EnemyFight,PlayerFight;

	public GameObject Canvas,EntranceCrowd,StaminaGlow,RingCrowd;

	public Text RewardText,PlayerName,EnemyName;

	public Sprite[] Flags;

	/// <summary>
	/// Set in Start; EntranceScripting and the TouchToSkip branch reach scene objects through it.
	/// </summary>
	public static GameManagerScripting instance = null;
	public string url;
	// Use this for initialization
	void Start () {
		
		// Retry and Next reload scenes while static flags keep their values, so they are cleared
		// here before play.
		OneTimeRevive = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isComp = false;
        isFail = false;
        isNext = false;

		isFight = false;



		PlayerName.text = PlayerPrefs.GetString ("Name");
		EnemyName.text = MainMenuScripting.EnemyName;

		// Flagno and the child indexes below must be within Flags and the parents' children, or
		// these lines throw. EnemyFlag reads RFlagV before any Update has rolled it, so it uses
		// the serialized value.
		PlayerFlag.sprite = Flags [MainMenuScripting.Flagno];
		EnemyFlag.sprite = Flags [RFlagV];
		

		instance = this;

		// With music off, the global listener pause silences all scene audio.
		if (MainMenuScripting.Music == false) {
			
			AudioListener.pause = true;

		} else {
			
			AudioListener.pause = false;

		}
			
		PlayerEntrance.transform.GetChild (MainMenuScripting.currentPlayer).gameObject.SetActive (true);

		// fillAmount runs 0 to 1, so these stats must be fractions; 0.75 fills three quarters of
		// the bar.
		PStaminaVS.fillAmount = MainMenuScripting.currentPStamina;
		PDefenseVS.fillAmount = MainMenuScripting.currentPDefense;
		PPowerVS.fillAmount = MainMenuScripting.currentPPower;

		EStaminaVS.fillAmount = MainMenuScripting.currentEStamina;
		EDefenseVS.fillAmount = MainMenuScripting.currentEDefense;
		EPowerVS.fillAmount = MainMenuScripting.currentEPower;

		AdsManager.Instance.ShowBannerAtTop();
		AdsManager.Instance.Nativealargedestroy();
	}

	// Update is called once per frame
	void Update () {
		print (OneTimeRevive);
		// After a revive, this keeps the revive panel hidden every frame.
		if (OneTimeRevive)
        {
			RevivePanel.SetActive (false);
			
		}

		// Found by tag each frame because Revive needs its Camera; it is null if no active object
		// has the FailCam tag.
		FailCam = GameObject.FindGameObjectWithTag ("FailCam");

		// Integer Random.Range excludes the upper bound, so RFlagV is 0 to 15, Rvalue 0 to 4 and
		// Rvalue2 0 to 5. They are rerolled every frame, so a press or an ultimate uses that
		// frame's roll.
		RFlagV = Random.Range (0, 16);

		Rvalue = Random.Range (0, 5);

		Rvalue2 = Random.Range (0, 6);

		// The comparison is exact, so the special button and glow show only on a completely full
		// bar.
		if (PStaminaSlider.fillAmount == 1) {

			PSB.gameObject.SetActive (true);
			StaminaGlow.GetComponent<Animator> ().SetBool ("isGlow", true);

		} else if (PStaminaSlider.fillAmount < 1) {

			PSB.gameObject.SetActive (false);
			StaminaGlow.GetComponent<Animator> ().SetBool ("isGlow", false);

		}

		// The enemy ultimate starts only with a full bar, with the match still running, and with
		// neither fighter in a combo, ultimate, kick, over or halt state. UltiNo and TauntNo get
		// the same roll.
		if (EStaminaSlider.fillAmount == 1 && EnemyScripting.isEnemyCombo==false && PlayerScripting.isPlayerUlti==false && isComp==false && isFail==false && EnemyScripting.EOG==false && PlayerScripting.isPlayerCombo==false && PlayerScripting.isPlayerKick==false && EnemyScripting.EOnHalt == false) { 

			EnemyScripting.isEnemyUlti = true;

			EnemyScripting.instance.GetComponent<Animator> ().SetBool ("Ulti", true);

			EnemyScripting.instance.GetComponent<Animator> ().SetInteger ("UltiNo", Rvalue);
			EnemyScripting.instance.GetComponent<Animator> ().SetInteger ("TauntNo", Rvalue);

		}
	
		if (isFail == true) {

			Canvas.SetActive (false);

            // While the panel is hidden, a call is queued every frame, so isFailed runs many times
            // and its activeSelf checks decide what each call does.
            if (!MissionFailPanel.activeSelf)

            { Invoke("isFailed", 3f); }

        }

		if (isComp == true) {

			Canvas.SetActive (false);
            // The same per-frame scheduling applies here; isComplete's activeSelf check lets only
            // the first call run its body.
            if (!MissionCompletepanel.activeSelf)

            { Invoke("isComplete", 3f); }
			


        }

	}
	/// <summary>
	/// Final loss screen, reached from isFailed once the revive has been used.
	/// </summary>
	private void isRevivePan()
    {
		AdsManager.Instance.LevelFail();
		AdsManager.Instance.nativeaddLarge();
		AdsManager.Instance.ShowBannerAtTop();
		MissionFailPanel.SetActive(true);
	}
	/// <summary>
	/// After the first loss, the revive panel opens. After a revive and a second loss, the fail
	/// panel follows one second later through isRevivePan. For example, a fail at 10 s shows the
	/// revive panel at 13 s; after reviving, a fail at 40 s shows the fail panel at 44 s.
	/// </summary>
	private void isFailed()
    {
        if (!MissionFailPanel.activeSelf)
        {
            if (OneTimeRevive == false && RevivePanel.activeSelf==false)
            {
                RevivePanel.SetActive(true);
                AdsManager.Instance.ShowBannerAtTop();
            }
            else if (OneTimeRevive == true && isFail && MissionFailPanel.activeSelf==false)
            {
                Invoke("isRevivePan", 1f);


            }

        }
    }
	public void isComplete(){

        if (!MissionCompletepanel.activeSelf)
        {

            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.LevelComplete();
            MissionCompletepanel.SetActive(true);
            StartCoroutine(AddingScoreLevel());
            // Coins are added only once, since the activeSelf guard stops the queued repeat calls.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + MainMenuScripting.currentCoins);


            // Levels holds the highest level reached and only rises: a stored 3 with currentlevel
            // 5 becomes 5, and with currentlevel 2 it stays 3.
            if (MainMenuScripting.currentlevel >= PlayerPrefs.GetInt("Levels"))
            {

                PlayerPrefs.SetInt("Levels", MainMenuScripting.currentlevel);

                print(PlayerPrefs.GetInt("Levels"));
            }
        }
	}

	/// <summary>
	/// Counts RewardText up to the level's coins with a coin sound, in steps of 5 under 200 coins
	/// and 10 otherwise, one step per 0.05 s of scaled time. The loop overshoots: 23 coins shows 5,
	/// 10, 15, 20, 25, then the clamp below sets 23; 0 coins shows 5, then 0.
	/// </summary>
	IEnumerator AddingScoreLevel ()
	{		print ("helooo");
		int temp = 0;
		int TotalScore = MainMenuScripting.currentCoins;

		print (TotalScore);
		while (temp <= TotalScore) {

			if (TotalScore < 200) {
				temp+=5;

				CoinSound.GetComponent<AudioSource> ().Play ();
			} else
            {

				temp+=10;
				CoinSound.GetComponent<AudioSource> ().Play ();
			}
			RewardText.text = temp.ToString ();

			yield return new WaitForSeconds (.05f);
		}

		// This is always true after the loop, so the text ends on the exact total.
		if (temp >= TotalScore) {
			temp = TotalScore;
			CoinSound.GetComponent<AudioSource> ().Stop ();
			RewardText.text = temp.ToString ();

		} 





	}

	/// <summary>
	/// Dispatches on the name string the UI button passes. Each check is separate, and an unknown
	/// name does nothing.
	/// </summary>
	public void Buttons (string btnName){

		if (btnName == "Fight") {

			BellSound.GetComponent<AudioSource> ().Play ();
			// The bell plays first, and the enemy's fight state and isFight follow a quarter
			// second later.
			Invoke ("EnemyStartFight", 0.25f);

			FightPanel.SetActive (false);
			Canvas.SetActive (true);
		}

		if (btnName == "Pause") {

			AdsManager.Instance.nativeaddLarge();
			AdsManager.Instance.ShowBannerAtTop();
			Canvas.SetActive (false);
			MissionPausePanel.SetActive (true);

			// Freezing scaled time also holds pending Invoke calls and the score coroutine until
			// Resume sets it back to 1.
			Time.timeScale = 0f;

			AdsManager.Instance.LevelPause();
		}

		if (btnName == "Resume") {

			Canvas.SetActive (true);
			MissionPausePanel.SetActive (false);

			Time.timeScale = 1f;
			AdsManager.Instance.Nativealargedestroy();
		}

		if (btnName == "Home") {

			Application.LoadLevel (0);
			// The static flag keeps this value through the scene change.
			MainMenuScripting.isFirstTime = false;

		}


		if (btnName == "Retry") {

			// Retry can come from the pause panel, and the time scale outlives the scene load.
			Time.timeScale = 1f;
			Application.LoadLevel (Application.loadedLevel);

		}

		if (btnName == "Next") {

			// Loads the scene one build index below the current one; isNext is static, so that
			// scene can read it.
			Application.LoadLevel (Application.loadedLevel - 1);
			isNext = true;
			MainMenuScripting.isFirstTime = false;
		}

		if (btnName == "Revive") {

			Revive ();

		}

		if (btnName == "DontRevive") {

			RevivePanel.SetActive (false);
			MissionFailPanel.SetActive (true);
			AdsManager.Instance.LevelFail();
			AdsManager.Instance.nativeaddLarge();
			AdsManager.Instance.ShowBannerAtTop();

		}
        if (btnName == "TouchToSkip")
        {

           // Performs both halves of EntranceScripting's exit-collider handover at once, ending on
           // the main camera and fight panel.
           instance. EntranceCamE.SetActive(false);

            instance.MainCam.SetActive(true);
            instance.EnemyEntrance.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.SetActive(false);

            instance.PlayerFight.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive(true);
            instance.EnemyFight.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.SetActive(true);

            instance.FightPanel.SetActive(true);

            instance.EntranceCrowd.SetActive(false);
            instance. TouchToSkip.SetActive(false);


            instance.EntranceCamP.SetActive(false);
            instance.PlayerEntrance.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive(false);
            instance.RingCrowd.SetActive(true);

        }
        if (btnName == "MoreGames")
        {

            Application.OpenURL(url);
        }

    }

	/// <summary>
	/// Brings the player back at half health (THealth 100 gives CHealth 50), clears fail, over and
	/// halt flags on both sides, and resumes the fight. Setting OneTimeRevive here makes later
	/// losses skip the revive panel.
	/// </summary>
	public void Revive(){

		isFail = false;
		OneTimeRevive = true;

		PlayerScripting.instance.CHealth = (PlayerScripting.instance.THealth / 2);

		// Uses the FailCam that Update last found by tag.
		FailCam.GetComponent<Camera> ().enabled = false;

		MainCam.SetActive (true);
		Canvas.SetActive (true);

		PlayerScripting.instance.gameObject.GetComponent<Animator> ().SetBool ("isDead", false);
		PlayerScripting.instance.gameObject.GetComponent<Animator> ().SetBool ("isPS",false);
		PlayerScripting.instance.gameObject.GetComponent<Animator> ().SetTrigger ("isRevive");

		RevivePanel.SetActive (false);

		EnemyScripting.instance.gameObject.GetComponent<Animator> ().SetBool ("isFail", false);
		EnemyScripting.instance.gameObject.GetComponent<Animator> ().SetBool ("isRevive", true);

		PlayerScripting.POG = false;
		PlayerScripting.POnHalt = false;
		EnemyScripting.EOG = false;
		EnemyScripting.EOnHalt = false;

		isFight = true;

	}

	private void EnemyStartFight()
    {
		EnemyScripting.instance.GetComponent<Animator> ().SetBool ("isFight", true);

		isFight = true;
	}

	/// <summary>
	/// Each input method below sets its trigger only while the match is running and no fighter is
	/// over, halted, in a player combo or an enemy ultimate; otherwise the press is dropped.
	/// </summary>
	public void Dodge(){

		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail==false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)  {

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("Dodge");

		}


	}

	public void LK(){

		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail==false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)  {

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("K1");

		}
	}

	public void HK(){

		// The heavy kick also needs more than 5 health and an enemy that is neither kicking nor in
		// a combo.
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail==false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.instance.CHealth > 5 && PlayerScripting.isPlayerCombo == false && EnemyScripting.instance.GetComponent<Animator> ().GetBool ("kick") == false && EnemyScripting.isEnemyCombo == false)  {

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("K2");

		}
	}

	public void LP(){

		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail==false && isComp == false  && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)  {

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("P1");

		}
	}

	public void HP(){

		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail==false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)  {

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("P2");

		}
	}

	/// <summary>
	/// The special move needs a completely full stamina bar. It sets CStamina to -60 and takes its
	/// move and taunt numbers from the current frame's rolls.
	/// </summary>
	public void PS(){

		if(PStaminaSlider.fillAmount==1 && PlayerScripting.isPlayerCombo==false && EnemyScripting.isEnemyUlti==false && PlayerScripting.POG==false && isComp == false && isFail==false && EnemyScripting.isEnemyCombo==false && PlayerScripting.POnHalt == false) {

			PlayerScripting.isPlayerUlti = true;

			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("Ulti");

			PlayerScripting.instance.GetComponent<Animator> ().SetInteger ("UltiNo", Rvalue2);

			PlayerScripting.instance.CStamina = -60;

			PlayerScripting.instance.GetComponent<Animator>().SetInteger("TauntNo",Rvalue);

        }

	}

	public void KJ(){

		// Unlike the other inputs, this checks only the enemy's over flag.
		if (EnemyScripting.EOG==false) {

			PlayerScripting.isPlayerUlti2 = true;
			PlayerScripting.instance.GetComponent<Animator> ().SetTrigger ("KJ");
		

		}

	}

}
