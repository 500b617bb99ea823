/*
 * Controls the player fighter in the fight scene. At Start it turns the menu's static stats into
 * damage, health and stamina regeneration. Each frame it eases the health and stamina bars toward
 * their ratios, sets death and win triggers, and refills stamina during a fight. It reacts to
 * contacts with the Enemy-tagged object. It shares static flags with EnemyScripting and
 * GameManagerScripting, so Start resets the player's own flags because statics survive scene
 * loads.
 */
using UnityEngine;

public class PlayerScripting : MonoBehaviour {

    private GameObject Enemy;
    private Animator anim;
    public static bool isPlayerKick;
    public static bool isPlayerCombo = false;
    public static bool isPlayerUlti;
    public static bool IsStaminaInc;
    public static bool isPlayerUlti2;
    public GameObject HitEffect;
    public GameObject HitEffectPos;
    public GameObject HitEffect2;
    public GameObject PUltiPos;
    public GameObject PCurrPos;
    public GameObject UltHitEffect;
    public static PlayerScripting instance;
    public float THealth;
    public float CHealth;
    public float CStamina;
    public float TStamina;
    public float PlayerDamage;

    public static bool POnHalt;
    public static bool POG;

    // Use this for initialization
    void Start () {
		isPlayerCombo = false;
        isPlayerKick = false;
        isPlayerUlti = false;
        IsStaminaInc = false;
        isPlayerUlti2 = false;
        POnHalt = false;
        POG = false;
        // Power 0.7 gives 7 damage.
        PlayerDamage = MainMenuScripting.currentPPower * 10;

        // Fighters 3 and up get a 50 bonus instead of 25; for example, fighter 3 with defense 0.75
        // gets 125 health, and fighter 1 with defense 0.5 gets 75.
        if (MainMenuScripting.currentPlayer > 2)
        {
            THealth = (MainMenuScripting.currentPDefense * 100) + 50; 
        }else
            THealth = (MainMenuScripting.currentPDefense * 100) + 25;

        TStamina = 100;
        instance = this;
        anim = GetComponent<Animator>();
        Enemy = GameObject.FindGameObjectWithTag("Enemy");
        // A fight starts at full health and empty stamina.
        CHealth = THealth;
        CStamina = 0;
        IsStaminaInc = true;
    }
	
	// Update is called once per frame
	void Update () {
        print("isPlayerKick = " + isPlayerKick);
        print("PONHALT " + POnHalt);
        print("POG " + POG);
        // Bars ease toward the current and total ratio at rate deltaTime * 2 instead of jumping.
        GameManagerScripting.instance.PHealthSlider.fillAmount = Mathf.Lerp(GameManagerScripting.instance.PHealthSlider.fillAmount, (CHealth / THealth), Time.deltaTime * 2);
        GameManagerScripting.instance.PStaminaSlider.fillAmount = Mathf.Lerp(GameManagerScripting.instance.PStaminaSlider.fillAmount, (CStamina / TStamina), Time.deltaTime * 2);
        // Needs health strictly below 0, so exactly 0 does not trigger death; the isDead check
        // stops the trigger from firing again.
        if (CHealth < 0 && !anim.GetBool("isDead"))
        {
            anim.SetTrigger("dieReaction");
            GameManagerScripting.isFail = true;
        }
        if(GameManagerScripting.isComp &&  EnemyScripting.EOG)
        {
            anim.SetTrigger("isWin");
        }

        if(CStamina < TStamina && GameManagerScripting.isFight && !GameManagerScripting.isFail && !GameManagerScripting.isComp)
        {
            // Stamina 0.5 regenerates 5 per second, filling 100 in 20 s. The last step can
            // overshoot TStamina slightly.
            CStamina += Time.deltaTime * (MainMenuScripting.currentPStamina * 10)   ;
        }

        // While the enemy ultimate runs and the player is halted, GotPS starts the knockdown
        // sequence.
        if(EnemyScripting.isEnemyUlti && POnHalt)
        {
            GotPS();
        }
        if(!EnemyScripting.isEnemyUlti)
        {
            // The player is held at PCurrPos except during an enemy ultimate.
            transform.position = PCurrPos.transform.position;
        }
        
	}

    void GotPS()
    {
        // The isPS check keeps the trigger and the 3.2 s knockdown from starting again once the
        // animation is playing.
        if (!anim.GetBool("isPS"))
        {
            anim.SetTrigger("gotPS");
            Invoke("GotKD", 3.2f);
        }
    }

    void GotKD()
    {
        anim.SetTrigger("gotKD");
        GameManagerScripting.instance.HitSoundFall.GetComponent<AudioSource>().Play();
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Enemy")
        {
            
            // A combo hit lands only when the player is not in their own combo or ultimate and
            // neither fighter is out or halted.
            if(EnemyScripting.isEnemyCombo && !isPlayerCombo && !isPlayerUlti )
            {

                print("PlayergotHit");
                if (!POG && !EnemyScripting.EOG && !EnemyScripting.EOnHalt)
                {
                    GameManagerScripting.instance.MainCam.GetComponent<CameraShake>().shakeDuration = 1f;
                    anim.SetTrigger("gotHit");
                    Instantiate(HitEffect, HitEffectPos.transform.position, HitEffectPos.transform.rotation);
                    GameManagerScripting.instance.HitSound2.GetComponent<AudioSource>().Play();
                    CHealth -= EnemyScripting.instance.EnemyDamage;
                }
            }
            // An enemy ultimate contact plays camera shake, sound and effect here, but deducts no
            // health.
            if(EnemyScripting.isEnemyUlti && !isPlayerUlti && !POG && !EnemyScripting.EOG && !EnemyScripting.EOnHalt)
            {
                GameManagerScripting.instance.MainCam.GetComponent<CameraShake>().shakeDuration = 1f;
                GameManagerScripting.instance.HitSound1.GetComponent<AudioSource>().Play();
                Instantiate(UltHitEffect, HitEffectPos.transform.position, HitEffectPos.transform.rotation);
            }
            
           
        }
        
        
    }
}
