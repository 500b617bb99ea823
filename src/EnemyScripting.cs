/*
 * Runs the opponent in a fight. Start derives damage, health and the stamina cap from the enemy
 * stats chosen in the main menu. Update refills stamina, eases the game manager's enemy bars
 * toward the current values, moves the enemy to anchor points during the player's ultimate moves
 * and marks the fight complete once health runs out. Collisions with the player apply punch or
 * kick damage with effects, gated by static flags shared with PlayerScripting and
 * GameManagerScripting.
 */
using UnityEngine;
public class EnemyScripting : MonoBehaviour {
    GameObject Player;
    public GameObject HitEffect;
    public GameObject HitEffectrPos;
    public GameObject HitEffect2;
    public GameObject EnemyPosUlti;
    public GameObject EnemyPosUlti2;
    public GameObject EnemyCurrentPos;
    public GameObject UltHitEffect;
    Animator anim;

    /// <summary>
    /// These flags are static so other scripts can read them without a reference, and Start resets
    /// them because static values outlive a scene reload.
    /// </summary>
    public static bool isEnemyCombo;
    public static bool isEnemyUlti;

    public static bool isEStaminaInc;

    public static bool EOnHalt;
    public static bool EOG;


    public float EnemyDamage;
    public float THealth;
    
    public float CHealth;

    public float EStamina;
    public float ETStamina;



    //static
    public static EnemyScripting instance = null;

    // Use this for initialization
    void Start () {
        isEnemyCombo = false;
        isEnemyUlti = false;
        isEStaminaInc = false;
        EOnHalt = false;
        EOG = false;
        // For example, an enemy power of 3 gives 30 damage.
        EnemyDamage = MainMenuScripting.currentEPower * 10;
        ETStamina = 100;

        // For example, a defense of 2 gives 2 * 100 + 50 = 250 health, and CHealth starts full.
        THealth = (MainMenuScripting.currentEDefense * 100) + 50;

        CHealth = THealth;


        instance = this;


        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        print("EONHALT " + EOnHalt);
        print("EOG " + EOG);
        // Lerping by Time.deltaTime * 2 closes part of the remaining gap each frame, so the bar
        // eases toward the 0 to 1 ratio, for example 50 / 100 = 0.5, rather than jumping.
        GameManagerScripting.instance.EStaminaSlider.fillAmount = Mathf.Lerp(GameManagerScripting.instance.EStaminaSlider.fillAmount, EStamina / ETStamina, Time.deltaTime * 2);



        if (EStamina < ETStamina && GameManagerScripting.isFight && GameManagerScripting.isFail == false && GameManagerScripting.isComp == false)
        {
            // The refill rate per second is the menu stamina times 10, so a value of 5 fills 0 to
            // 100 in 2 seconds. The last frame's step can go slightly past ETStamina.
            EStamina += Time.deltaTime * (MainMenuScripting.currentEStamina * 10);
        
        
        }

        if (GameManagerScripting.isFail == true)
        {
            anim.SetTrigger("isFailT");
        }
    
    
    
        GameManagerScripting.instance.EHealthSlider.fillAmount = Mathf.Lerp(GameManagerScripting.instance.EHealthSlider.fillAmount, (CHealth / THealth), Time.deltaTime * 2);

        // While an ultimate is active, this snaps the enemy to the anchor every frame and calls
        // GotPS every frame. The animator bool check inside GotPS limits how often the trigger
        // fires.
        if (PlayerScripting.isPlayerUlti == true && EOnHalt == true)
        {
            this.gameObject.transform.position = EnemyPosUlti.transform.position;
            GotPS();
        }
        if (PlayerScripting.isPlayerUlti2 == true)
        {
            this.gameObject.transform.position = EnemyPosUlti2.transform.position;
            GotPS2();
        }

        // When neither ultimate is active, the enemy goes back to its normal anchor.
        if (PlayerScripting.isPlayerUlti == false && PlayerScripting.isPlayerUlti2 == false)
        {
            this.gameObject.transform.position = EnemyCurrentPos.transform.position;
            
        }

        // Health is not clamped, so an overkill hit still ends the fight here.
        if (CHealth <= 0)
        {
            anim.SetTrigger("dieReaction");
            GameManagerScripting.isComp = true;
        }

        if (PlayerScripting.POG == true)
        {
            anim.SetBool("POG", true);
        }
        if (PlayerScripting.POG == false)
        {
            anim.SetBool("POG", false);
        }
    }

    void GotKicked()
    {
        if (anim.GetBool("kick") == false && GameManagerScripting.isFail == false && GameManagerScripting.isComp == false)
        {
            anim.SetTrigger("gotKicked");
        }
    }
    void GotPS()
    {
        if (anim.GetBool("isPS") == false)
        {
            anim.SetTrigger("gotPS");
            // Invoke calls the method by name after 3 seconds, so the knockdown follows the
            // ultimate's hit reaction.
            Invoke("GotKD", 3);
        }
    }
    void GotPS2()
    {
        if (anim.GetBool("isPS2") == false)
        {
            anim.SetTrigger("gotPs2");
            Invoke("GotKD", 3);
        }
    }
    void GotKD()
    {
        anim.SetTrigger("gotKD");
        GameManagerScripting.instance.HitSoundFall.GetComponent<AudioSource>().Play();
    }
    void OnCollisionEnter(Collision col)
    {
        // The punch branch needs a player combo without a kick, and both sides must still be
        // standing. The Hand test reads this enemy's own tag.
        if (col.transform.tag == "Player" && PlayerScripting.isPlayerCombo == true && isEnemyCombo == false && PlayerScripting.isPlayerKick == false && isEnemyUlti == false && transform.tag != "Hand" && EOG == false && PlayerScripting.POG == false)
        {
            print("nokickgotHit");
            anim.SetTrigger("gotHit");
            Instantiate(HitEffect, HitEffectrPos.transform.position, HitEffectrPos.transform.rotation);
            GameManagerScripting.instance.HitSound2.GetComponent<AudioSource>().Play();

            GameManagerScripting.instance.MainCam.GetComponent<CameraShake>().shakeDuration = 1;
            CHealth -= PlayerScripting.instance.PlayerDamage;
        }

        // The kick branch deals 2 more than a punch, for example 10 + 2 = 12. It is skipped while
        // the enemy's own kick bool is set.
        if (col.transform.tag == "Player" && PlayerScripting.isPlayerCombo == true && isEnemyCombo == false && PlayerScripting.isPlayerKick == true && isEnemyUlti == false && EOG == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false)
        {
            if (anim.GetBool("kick") == false)
            {
                if (PlayerScripting.isPlayerKick == true)
                {
                    print("kickgotHit");
                    PlayerScripting.instance.GetComponent<Animator>().SetTrigger("roundkick");
                    anim.SetTrigger("gotKicked");
                    GameManagerScripting.instance.HitSound3.GetComponent<AudioSource>().Play();
                    Instantiate(HitEffect, HitEffectrPos.transform.position, HitEffectrPos.transform.rotation);
                    GameManagerScripting.instance.MainCam.GetComponent<CameraShake>().shakeDuration = 1;
                    CHealth -= (PlayerScripting.instance.PlayerDamage + 2);
                }
            }
        }

        // Contact during the player's ultimate only plays a sound, effect and camera shake. It
        // does not change health.
        if (col.transform.tag == "Player" && PlayerScripting.isPlayerUlti)
        {
            if (isEnemyUlti == false && EOG == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false)
            {
                GameManagerScripting.instance.HitSound1.GetComponent<AudioSource>().Play();
                Instantiate(UltHitEffect, HitEffectrPos.transform.position, HitEffectrPos.transform.rotation);
                GameManagerScripting.instance.MainCam.GetComponent<CameraShake>().shakeDuration = 1;
            }
        }
    }
}
