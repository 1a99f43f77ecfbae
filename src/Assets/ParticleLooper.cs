/*
 * Stops its particle system at start, then calls Play every frame.
 */
using UnityEngine;

public class ParticleLooper : MonoBehaviour {
	private ParticleSystem particleSystems;
	void Start () {
		particleSystems=GetComponent<ParticleSystem>();
		particleSystems.Stop();
	}
	
	void Update () {
		particleSystems.Play();
	
	}
}
