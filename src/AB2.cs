using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Which branch runs depends on currentAnimation, set per state in the Animator; any other value
/// does nothing.
/// </summary>
public class AB2 : StateMachineBehaviour
{
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public string currentAnimation;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{





		if (currentAnimation == "T2")
		{
			// TauntNo 0 or 3, 2, and 1 or 4 pick three clips; other values play no sound.
			if (animator.GetInteger("TauntNo") == 0 || animator.GetInteger("TauntNo") == 3)
			{
				GameManagerScripting.instance.TauntComeHere.gameObject.GetComponent<AudioSource>().Play();
			}
			if (animator.GetInteger("TauntNo") == 2)
			{
				GameManagerScripting.instance.TauntShh.gameObject.GetComponent<AudioSource>().Play();
			}
			if (animator.GetInteger("TauntNo") == 4 || animator.GetInteger("TauntNo") == 1)
			{
				GameManagerScripting.instance.Tauntbeatyou.gameObject.GetComponent<AudioSource>().Play();
			}
		}
		if (currentAnimation == "PK")
		{
			// Cleared again in OnStateExit, so the kick flag lasts only while this state runs.
			PlayerScripting.isPlayerKick = true;
		}
	}




	//OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

		if (currentAnimation == "PK")
		{
			PlayerScripting.isPlayerKick = false;
		}
	}

}
