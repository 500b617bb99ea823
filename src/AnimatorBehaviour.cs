/*
 * Animator state scripts use this behaviour to change shared game state when a state is entered or
 * exited, using the inspector string currentAnimation to choose what happens. Entering a state
 * raises static flags on PlayerScripting and EnemyScripting (combo, kick, ulti, halt, game over),
 * and exiting clears most of them. It also sets animator bools, swaps cameras and plays crowd,
 * bell and hit sounds through the GameManagerScripting singleton. Each key is a separate if, so at
 * most one branch runs per callback.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AnimatorBehaviour : StateMachineBehaviour
{
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public string currentAnimation;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Clearing isRevive stops the revive that Pdead's exit requested from triggering again
		// once the player is back in combat.
		if (currentAnimation == "Pcombo")
		{
			PlayerScripting.isPlayerCombo = true;
			animator.SetBool("isRevive", false);
		}

		if (currentAnimation == "dead")
		{
			EnemyScripting.EOG = true;

			// Enemy knockout: time slows, CompCam replaces the main camera, and the KO sound
			// starts only if it is not already playing.
			GameManagerScripting.instance.slowmotion.DoslowDown();
			GameManagerScripting.instance.MainCam.SetActive(false);
			GameManagerScripting.instance.CompCam.SetActive(true);
			if (!GameManagerScripting.instance.HitSoundKO.gameObject.GetComponent<AudioSource>().isPlaying)
			{
				GameManagerScripting.instance.HitSoundKO.gameObject.GetComponent<AudioSource>().Play();
			}
		}
		if (currentAnimation == "Pdead")
		{
			Debug.Log("PlayerisDead");
			animator.SetBool("isDead", true);
			PlayerScripting.POG = true;
			GameManagerScripting.instance.slowmotion.DoslowDown();
			GameManagerScripting.instance.MainCam.SetActive(false);
			// The fail view is shown by enabling the Camera component rather than activating its
			// GameObject; Pdead's exit reverses it the same way.
			GameManagerScripting.instance.FailCam.GetComponent<Camera>().enabled = true;
			if (!GameManagerScripting.instance.HitSoundKO.gameObject.GetComponent<AudioSource>().isPlaying)
			{
				GameManagerScripting.instance.HitSoundKO.gameObject.GetComponent<AudioSource>().Play();
			}
		}

		if (currentAnimation == "EOG")
		{
			EnemyScripting.EOG = true;
		}
		if (currentAnimation == "POG")
		{
			PlayerScripting.POG = true;
		}
		if (currentAnimation == "EUIdle")
		{
			PlayerScripting.POnHalt = true;
		}
		if (currentAnimation == "Ecombo")
		{
			EnemyScripting.isEnemyCombo = true;
		}
		if (currentAnimation == "PK")
		{
			PlayerScripting.isPlayerKick = true;
		}
		if (currentAnimation == "Ulti")
		{
			// Player stamina gain stays off from here until an isPS2 or isEPS2 state exits.
			PlayerScripting.IsStaminaInc = false;
			EnemyScripting.EOnHalt = true;
		}
		if (currentAnimation == "EUlti")
		{
			EnemyScripting.isEnemyUlti = true;
			EnemyScripting.isEStaminaInc = false;
		}
		if (currentAnimation == "Ulti2")
		{
			PlayerScripting.isPlayerUlti2 = true;
			PlayerScripting.IsStaminaInc = false;

		}

		if (currentAnimation == "kick")
		{
			animator.SetBool("kick", true);
		}
		if (currentAnimation == "isPS")
		{
			animator.SetBool("isPS", true);
		}
		if (currentAnimation == "isEPS")
		{
			animator.SetBool("isPS", true);
			// This assigns -60 outright rather than subtracting, so the enemy's stamina is the
			// same on every entry.
			EnemyScripting.instance.EStamina = -60f;
		}
		if (currentAnimation == "isPS2")
		{
			animator.SetBool("isPS2", true);
		}




		if (currentAnimation == "isFail")
		{
			animator.SetBool("isFail", true);
			GameManagerScripting.instance.CrowdBoo.GetComponent<AudioSource>().Play();
			GameManagerScripting.instance.gameObject.GetComponent<AudioSource>().Stop();
			GameManagerScripting.instance.BellSound.GetComponent<AudioSource>().Play();
		}
		if (currentAnimation == "isWin")
		{
			animator.SetBool("isWinP", true);
			GameManagerScripting.instance.CrowdApplause.GetComponent<AudioSource>().Play();
			GameManagerScripting.instance.Victory.GetComponent<AudioSource>().Play();
			GameManagerScripting.instance.gameObject.GetComponent<AudioSource>().Stop();
			GameManagerScripting.instance.BellSound.GetComponent<AudioSource>().Play();
		}
		if (currentAnimation == "Taunt2")
		{


			GameManagerScripting.instance.TauntComeHere.gameObject.GetComponent<AudioSource>().Play();
			PlayerScripting.isPlayerKick = false;
		}


		if (currentAnimation == "afterR")
		{
			animator.SetBool("isRevive", false);
		}

	}



	//OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

		// Ecam is handled on exit only.
		if (currentAnimation == "Ecam")
		{
			EntranceScripting.instance.LookTowardsCAm();
		}
		if (currentAnimation == "EUIdle")
		{
			PlayerScripting.POnHalt = false;
		}
		if (currentAnimation == "dead")
		{
			// Leaving dead keeps isDead true but clears EOG.
			animator.SetBool("isDead", true);
			EnemyScripting.EOG = false;


		}

		if (currentAnimation == "Pdead")
		{
			animator.SetBool("isDead", false);
			PlayerScripting.POG = false;
			GameManagerScripting.instance.MainCam.SetActive(true);
			GameManagerScripting.instance.FailCam.GetComponent<Camera>().enabled = false;
			// isRevive stays set until a Pcombo or afterR state is entered.
			animator.SetBool("isRevive", true);
		}
		if (currentAnimation == "Pcombo")
		{
			PlayerScripting.isPlayerCombo = false;
		}

		if (currentAnimation == "Ecombo")
		{
			EnemyScripting.isEnemyCombo = false;
		}
		if (currentAnimation == "PK")
		{
			PlayerScripting.isPlayerKick = false;
		}
		if (currentAnimation == "Ulti")
		{
			PlayerScripting.isPlayerUlti = false;
			PlayerScripting.instance.HitEffect2.gameObject.SetActive(true);
			EnemyScripting.EOnHalt = false;
			// Both ultis end by raising Taunt, which the Taunt state clears on its own exit.
			animator.SetBool("Taunt", true);

		}
		if (currentAnimation == "Taunt")
		{
			animator.SetBool("Taunt", false);
		}
		if (currentAnimation == "EUlti")
		{
			EnemyScripting.isEnemyUlti = false;
			animator.SetBool("Ulti", false);
			EnemyScripting.instance.HitEffect2.gameObject.SetActive(true);
			animator.SetBool("Taunt", true);

		}
		if (currentAnimation == "Ulti2")
		{
			PlayerScripting.isPlayerUlti2 = false;
			EnemyScripting.instance.HitEffect2.gameObject.SetActive(true);
		}
		if (currentAnimation == "kick")
		{
			animator.SetBool("kick", false);
		}
		if (currentAnimation == "isPS2")
		{
			animator.SetBool("isPS", false);
			PlayerScripting.IsStaminaInc = true;
			animator.SetBool("isPS2", false);
			EnemyScripting.EOG = false;
		}
		if (currentAnimation == "isPS")
		{
			// Damage lands once, when the state ends, at twice the attacker's base damage:
			// PlayerDamage 10 takes 20 from enemy CHealth, with no clamp here.
			EnemyScripting.instance.CHealth -= PlayerScripting.instance.PlayerDamage * 2f;
		}
		if (currentAnimation == "isEPS")
		{
			PlayerScripting.instance.CHealth -= EnemyScripting.instance.EnemyDamage * 2f;
		}

		// isEPS2 is an exit-only key and does not clear isPS2.
		if (currentAnimation == "isEPS2")
		{
			animator.SetBool("isPS", false);
			PlayerScripting.IsStaminaInc = true;
			PlayerScripting.POG = false;
			}


		// These steps undo isFail's entry: the boo stops and the GameManager's own AudioSource
		// resumes, while the bell rings again.
		if (currentAnimation == "isFail")
		{
			animator.SetBool("isFail", false);
			GameManagerScripting.instance.CrowdBoo.GetComponent<AudioSource>().Stop();
			GameManagerScripting.instance.gameObject.GetComponent<AudioSource>().Play();
			GameManagerScripting.instance.BellSound.GetComponent<AudioSource>().Play();
		}
	}


}
