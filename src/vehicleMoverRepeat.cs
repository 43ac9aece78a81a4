/*
 * Moves the object to x = Distance over Speed seconds after a 0.4 s delay, then ping-pongs back
 * and forth with iTween.
 */
using UnityEngine;

public class vehicleMoverRepeat : MonoBehaviour {
public float Distance = 4.0f;
public float Speed = 5.0f;
	// Use this for initialization
	void Start () {
	  iTween.MoveTo( this.gameObject, iTween.Hash("x", Distance, "time", Speed, "loopType", "pingPong", "delay", 0.4, "easeType", "easeInOutQuad"));
	}	
}
