/*
 * While shakeDuration is positive, the transform's local position is offset by a random point
 * inside a sphere of radius shakeAmount each frame; after that, it snaps back to the position
 * captured when the component was enabled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

	public Transform camTransform;
	public float shakeDuration;
	private Vector3 originalPos;

	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent<Transform>();
		}

	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			// At decreaseFactor 1, a shakeDuration of 0.5 lasts half a second; at 2 it lasts a
			// quarter second.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
