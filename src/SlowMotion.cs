/*
 * Ramps time scale from slowdownfactor through 0.1 and 0.5 back to 1, scaling fixedDeltaTime so
 * physics steps stay 0.02 of scaled time.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour {

    public float slowdownfactor = 0.05f;
    public float slowdownlength = 2f;
    void Update()
    {
    }

    public void DoslowDown()
    {
        Time.timeScale = slowdownfactor;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;

        // Invoke delays run in scaled time, so at 0.05 this 0.1 s wait takes 2 real seconds.
        Invoke("first", 0.1f);
    }
    void first()
    {
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        Invoke("second", 0.1f);
    }
    void second()
    {
        Time.timeScale = 0.5f;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        Invoke("third", 0.2f);
    }
    void third()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
}
