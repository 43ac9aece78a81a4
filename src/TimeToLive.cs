/*
 * Destroys its GameObject LifeTime seconds after Start, one second by default.
 */
using UnityEngine;

public class TimeToLive : MonoBehaviour {
    public float LifeTime = 1;
	// Use this for initialization
	void Start () {
        Invoke("DestroyGO", LifeTime);
	}
	
    void DestroyGO()
    {
        Destroy(this.gameObject);
    }
}
