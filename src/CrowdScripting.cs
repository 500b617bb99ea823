using UnityEngine;
using UnityEngine.SceneManagement;


public class CrowdScripting : MonoBehaviour {
    Animator anim;
    public int AnimValue;

    // Use this for initialization
    void Start () {

        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
        // This is set every frame, so AnimValue changes apply immediately.
        anim.SetInteger("randomint", AnimValue);

    }
}
