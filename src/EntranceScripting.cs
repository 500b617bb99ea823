/*
 * Plays a fighter's ring entrance and hands the scene on when it ends. Each frame a random number
 * drives the Animator. When the player's fighter reaches a collider tagged ExitCollider, the scene
 * switches to the enemy's entrance camera and model. When the enemy's fighter reaches it,
 * GameManagerScripting.instance switches to the main camera, fight models, fight panel and ring
 * crowd.
 */
using UnityEngine;


public class EntranceScripting : MonoBehaviour {

	private int Rvalue;

	private Animator anim;

	public bool isEnemy;

	public GameObject cam;

    /// <summary>
    /// Static handle assigned in Start; with several instances, the last one to start holds it.
    /// </summary>
    public static EntranceScripting instance;

	// Use this for initialization
	void Start () {

        instance = this;
		
		anim = GetComponent<Animator> ();

		cam = GameObject.FindGameObjectWithTag ("EntranceCam");
	}
	
	// Update is called once per frame
	void Update () {



		// Integer Random.Range excludes the upper bound, so RandomNo gets 0 to 4, rerolled every
		// frame.
		Rvalue = Random.Range (0, 5);


		anim.SetInteger ("RandomNo", Rvalue);
			
	}

	public void LookTowardsCAm(){

		this.gameObject.transform.LookAt (cam.transform.position);

	}

	private void OnTriggerEnter(Collider col){
		// isEnemy picks which half of the handover this object runs, player entrance first, enemy
		// entrance second.
		if(col.tag=="ExitCollider" && isEnemy==false){

			print ("Colldier");

			GameManagerScripting.instance.EntranceCamP.SetActive (false);
			GameManagerScripting.instance.PlayerEntrance.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive (false);


			GameManagerScripting.instance.EntranceCamE.SetActive (true);
			GameManagerScripting.instance.EnemyEntrance.transform.GetChild (MainMenuScripting.currentEnemy).gameObject.SetActive (true);

		}
		if(col.tag=="ExitCollider" && isEnemy==true){
			GameManagerScripting.instance.EntranceCamE.SetActive (false);

			GameManagerScripting.instance.MainCam.SetActive (true);
			GameManagerScripting.instance.EnemyEntrance.transform.GetChild (MainMenuScripting.currentEnemy).gameObject.SetActive (false);

			GameManagerScripting.instance.PlayerFight.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive (true);
			GameManagerScripting.instance.EnemyFight.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.SetActive (true);
		
			GameManagerScripting.instance.FightPanel.SetActive (true);

			GameManagerScripting.instance.EntranceCrowd.SetActive (false);
			GameManagerScripting.instance.TouchToSkip.SetActive (false);
			GameManagerScripting.instance.RingCrowd.SetActive (true);
		}
	}
}
