/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class renderer : MonoBehaviour {
	
	void Start () {
	
	
	}
	
	void Update () {
		
	}
}
