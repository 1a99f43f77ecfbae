/*
 * Plays the gun's animations from the shared bullet count: a drop since last frame plays fire,
 * none left plays reload, and a finished reload refills to 3, 10, 15 or 20 by gunflag and sets
 * sound.ready; playstate turns 1 only on going idle.
 */
using UnityEngine;

public class animations : MonoBehaviour {
	public static int gunflag = 0;
	public static int bullets = 0;
	public static int playstate = 0;
	private Animator currentAnimator;
	private int last = 0;
	// Use this for initialization
	void Start () {
		currentAnimator = GetComponent<Animator>();
		currentAnimator.Play("idle");
		last = bullets;
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo info = currentAnimator.GetCurrentAnimatorStateInfo(0);
		if (bullets <= 0 && !info.IsName("reload")) {
			playstate = 0;
			currentAnimator.Play("reload");
		} else if (bullets < last) {
			playstate = 0;
			currentAnimator.Play("fire");
		} else if (info.IsName("idle") || info.normalizedTime >= 1.0f) {
			if (info.IsName("reload")) {
				if (gunflag == 0) {
					bullets = 3;
				} else if (gunflag == 1) {
					bullets = 10;
				} else if (gunflag == 2) {
					bullets = 15;
				} else {
					bullets = 20;
				}
				sound.ready = 1;
			}
			playstate = 1;
			currentAnimator.Play("idle");
		}
		// Taken after any refill, so a refill never reads as a shot.
		last = bullets;
	}
}
