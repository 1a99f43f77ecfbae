using UnityEngine;
 
public class HitParticleEffect : MonoBehaviour {
	public static int havedhit=0;
	private ParticleSystem particleSystems;
    // Use this for initialization
    void Start () {
		particleSystems=GetComponent<ParticleSystem>();
		particleSystems.Stop();

    }
     
    // Update is called once per frame
    void Update () {
		// The first instance to see the shared flag clears it; Stop before Play restarts a burst
		// that is still running.
		if(havedhit==1){
			particleSystems.Stop();
			particleSystems.Play();
			havedhit=0;
		}
    }
}
