using UnityEngine;

public class MMHero : MonoBehaviour {

	public bool isHero2;


	public float rotSpeed = 20f;	//Initial var for rotation speed

	public float speed = 20f;		//var for speed of the rotation

	private int value;

	private Animator anim;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();

		if (isHero2 == false) {

			value = 0;

		} else if (isHero2 == true) {

			value = 1;

		}

		anim.SetInteger ("RandomNo", value);



	}

	void Update()
	{

		// The right half of the screen, starting at the middle.
		var rightArea = new Rect(Screen.width / 2, 0, Screen.width/2, Screen.height);



		if (Input.GetMouseButtonDown(0) && rightArea.Contains(Input.mousePosition))
		{
			Debug.Log("Left!");

		}

		float h = Input.GetAxis("Mouse X");


		float v = Input.GetAxis("Mouse Y");

		// On touch devices the swipe delta of the first finger replaces the mouse axes.
		if (Input.touchCount > 0)
		{
			h = Input.touches[0].deltaPosition.x;
			v = Input.touches[0].deltaPosition.y;
		}

		// The hero turns only around the Y axis while pressed inside that half; the vertical swipe
		// is read but not used.
		if (Input.GetButton("Fire1") && rightArea.Contains(Input.mousePosition))
		{

			transform.Rotate(new Vector3(0, h, 0) * Time.deltaTime * speed);
			rotSpeed = Input.GetAxis("Mouse X") * Time.deltaTime * speed;
	
		}

	}

}
