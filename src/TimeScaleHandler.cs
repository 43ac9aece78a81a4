/*
 * Gives a brief slow-motion moment and then restores normal speed, nudging the Arrow forward.
 */
using UnityEngine;

public class TimeScaleHandler : MonoBehaviour {
    float slowMotionTimeScale = 0.05f;
	public void SlowDownTimeScale () {
        Time.timeScale = slowMotionTimeScale;
        // The physics step is scaled with the time scale so physics stays smooth while slowed.
        Time.fixedDeltaTime = Time.timeScale * .02f;        
        // Invoke runs on scaled time, so at 0.05 this 0.01 s delay lasts about 0.2 real seconds.
        Invoke("NormalizeTimeScale", 0.01f);
    }

    void NormalizeTimeScale()
    {        
        Time.timeScale = 1;
        Time.fixedDeltaTime = Time.timeScale * .02f;
        GameObject.FindGameObjectWithTag("Arrow").GetComponent<Rigidbody>().AddForce(Vector3.forward * 10.0f);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
