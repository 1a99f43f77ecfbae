using UnityEngine;

public class playanimator : MonoBehaviour {
	public Animator currentAnimator;
	private GameObject camera;
	private GameObject test;
	public static Vector3 mainlo;
	// Use this for initialization
	void Start () {
		currentAnimator=GetComponent<Animator>();
		camera=GameObject.Find("Camera");
		test=GameObject.Find("Capsule");
	
	}
	
	// Update is called once per frame
	void Update () {
		// This state name must exist in the controller; it is reapplied every frame.
		currentAnimator.Play("New State 1");
	
	}
}
