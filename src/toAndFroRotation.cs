using UnityEngine;

public class toAndFroRotation : MonoBehaviour {
public float Speed;
public float Distance;
	// Use this for initialization

	void Start () {
	// Rocks to 10 degrees on x and back every 4 s; the Speed and Distance fields are not read.
	iTween.RotateTo(this.gameObject, iTween.Hash("x", 10, "time", 4, "loopType", "pingPong", "delay", 0.4, "easeType", "easeInOutQuad"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
