/*
 * Restarts this object's particle effect once for each NpcController.fired request that arrives
 * while the effect is idle and animations.bullets is above zero. Start stops the effect so it
 * stays silent until requested.
 */
using UnityEngine;

public class startfire : MonoBehaviour
{

    ParticleSystem particleSystems;
    public int havefire;

    // Use this for initialization
    void Start()
    {
        particleSystems = GetComponent<ParticleSystem>();
        particleSystems.Stop();
    }

    // Update is called once per frame
    void Update(){
        if (havefire == 1){
            particleSystems.Stop();
            particleSystems.Play();
            havefire = 0;
            NpcController.fired = 0;
        }
        // Arming here and playing on the next frame adds a one-frame delay. While the effect is
        // still playing, fired is left set, so the request waits until playback ends.
        if (NpcController.fired == 1 && havefire == 0 && particleSystems.isPlaying == false && animations.bullets > 0)
        {
            havefire = 1;
        }
    }
}
