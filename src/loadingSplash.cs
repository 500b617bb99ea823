using UnityEngine;
using UnityEngine.UI;

public class loadingSplash : MonoBehaviour {

    public Image LoadingBar;
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Closes 0.75×deltaTime of the remaining gap each frame, so it approaches 1 without ever
        // exactly reaching it.
        LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, 1, Time.deltaTime * 0.75f);
	}
}
