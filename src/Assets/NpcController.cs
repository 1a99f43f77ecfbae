/*
 * Drives one enemy soldier per instance and, through shared static fields, the level's wave, timer
 * and pass flow. Each Update casts a ray from the enemy toward the player camera to decide line of
 * sight and approach, rolls random shots that drain control_look.life, and casts a centre-screen
 * ray from the player to apply body or head hits. It then picks an animator state. relife counts
 * how long enemies stay dead, respawns them at random spawn points through intalnpc and advances
 * the wave. OnGUI draws the clock, wave banner, minimap, ammo, scope and the end-of-level panel,
 * whose touch buttons save progress; static counters change once per enemy per frame.
 */
using UnityEngine;

public class NpcController : MonoBehaviour {
	public Font font;
	public static int hited = 0;
	private GameObject muzzle;
	public static Camera camera;
	public static Camera camera1;
	private GameObject blood;
	private LineRenderer line;
	private RaycastHit hit;
	private Ray ray;
	private int showtime;
	/// <summary>
	/// 1 when this frame's DetectRay found a clear line to the player, 0 otherwise; it gates both
	/// the shot line and damage.
	/// </summary>
	private int ishit;
	private float ty;
	/// <summary>
	/// Shared count of consecutive relife calls made while enemies are dead; relife uses it for
	/// respawn and OnGUI for the pass panel.
	/// </summary>
	public static int dead_enemy = 0;
	public Texture2D buts;
	public static float scal;
	/// <summary>
	/// Current level index, loaded from PlayerPrefs per scene kind; Characterc joins from level 1,
	/// Characterd from level 2, and PLAY raises it up to 11.
	/// </summary>
	public static int lever = 0;
	public static int cameranum = 0;
	public Animator currentAnimator;
	public static int fired = 0;
	public static int wave = 0;
	public static int passflag = 0;
	public static int hadpass = 0;
	/// <summary>
	/// X position of the sliding WAVE banner: 0 hides it, relife starts it at 1 and OnGUI moves it
	/// until it reaches 600.
	/// </summary>
	public int wavenum = 0;
	public static int levergolden = 0;
	public static int headhot = 0;
	public static int kill = 0;
	public static int time = 0;
	/// <summary>
	/// Per-attack damage latch: 0 idle, 1 damage due this frame, 2 already dealt, so one shot burst
	/// costs the player one life point.
	/// </summary>
	public int headhit = 0;
	public static int gamestart = 0;
	private CharacterController characterController;
	private Vector3 offset;
	public npcman[] npcarry = new npcman[1];
	private float d;
	private string hitnames;
	private float length = 1f;
	private float speed = 7f;
	/// <summary>
	/// State codes map to animator clips in playanimator; attack counts frames of a shot burst,
	/// attack_per (0 or 1) chooses where the shot line ends, and life below 0 means dead.
	/// </summary>
	public class npcman {
		public int state = 0;
		public int attack = 0;
		public int attack_per = 0;
		public int life = 4;
		public string name = string.Empty;
		public Vector3 InitialPosition = new Vector3(0, 0, 0);
		public int bullets = 2;

	}
	private string hitname = string.Empty;
	/// <summary>
	/// Last point struck by the player's centre ray, written by detecthitnpc and used in Update to
	/// place the scope camera.
	/// </summary>
	public static Vector3 hits;
	public static Vector3 temp;
	/// <summary>
	/// Caches scene objects by name and sets up the two-point shot line; camera1 starts disabled so
	/// play begins on the main camera.
	/// </summary>
	void Start() {
		buts = (Texture2D)Resources.Load("buts");
		currentAnimator = GetComponent<Animator>();
		camera = GameObject.Find("Camera").GetComponent<Camera>();
		camera1 = GameObject.Find("Camera/Camera1").GetComponent<Camera>();
		camera1.enabled = false;
		blood = GameObject.Find("Blood_Explosion");
		muzzle = GameObject.Find(transform.name + "/Root/Hips/Spine/Spine1/RightShoulder/RightArm/RightForeArm/RightHand/RifleBase/MuzzleFlash");
		characterController = GetComponent<CharacterController>();
		npcarry[0] = new npcman();
		npcarry[0].name = transform.name;
		npcarry[0].InitialPosition = transform.position;
		// Random.Range on ints excludes the upper bound, so this yields 0 or 1.
		npcarry[0].attack_per = Random.Range(0, 2);
		line = GetComponent<LineRenderer>();
		line.SetVertexCount(2);
		line.SetWidth(0.3f, 0.3f);
		line.SetColors(Color.red, Color.yellow);
		line.SetPosition(0, transform.position);
		// Each scene kind keeps its saved level under its own key.
		if (MainMenu.scenekind == 0) {
			lever = PlayerPrefs.GetInt("lever");
		} else if (MainMenu.scenekind == 1) {

			lever = PlayerPrefs.GetInt("lever1");
		}

	}

	void Update() {
		// At 36000 the clock in OnGUI reads 10:00 and the player is killed.
		if (NpcController.time >= 36000) {
			control_look.life = 0;
		}
		// While gamestart is nonzero every Update call bumps it and respawns this enemy; being
		// shared, all enemies advance it until it reaches 5 and resets.
		if (NpcController.gamestart != 0) {
			NpcController.gamestart++;
			intalnpc();
		}
		if (NpcController.gamestart >= 5) {
			NpcController.gamestart = 0;
		}
		// Below the required level these enemies are parked far away and marked dead, so they
		// never shoot or count as alive.
		if (transform.name.Equals("Characterc") && NpcController.lever < 1) {
			transform.position = new Vector3(-1000, -1000, -1000);
			npcarry[0].life = -1;
		}
		if (transform.name.Equals("Characterd") && NpcController.lever <= 1) {
			transform.position = new Vector3(-1000, -1000, -1000);
			npcarry[0].life = -1;
		}
		Vector3 origin = transform.position;
		offset = camera.transform.position - origin;
		DetectRay(origin, offset.normalized);
		if (npcarry[0].life >= 0) {
			transform.LookAt(camera.transform.position);
		}
		detecthitnpc();
		playanimator();
		line.SetPosition(0, transform.position + new Vector3(0, 2.5f, 0));

		// The line ends 10 units in front of the camera at half the screen width and y 80 when
		// attack_per is 0, or 90% of the width and y 130 when it is 1.
		Vector3 tager = camera.ScreenToWorldPoint(new Vector3(Screen.width * (0.5f + 0.4f * npcarry[0].attack_per), 80 + 50 * npcarry[0].attack_per, 10));
		line.SetPosition(1, tager);
		// Arms the latch; the next check clears it unless an attack is active, the enemy alive,
		// the player visible and alive.
		if (headhit == 0) {
			headhit = 1;
		}

		if (npcarry[0].attack == 0 || npcarry[0].life < 0 || ishit == 0 || control_look.life <= 0) {
			line.SetPosition(0, new Vector3(1000, 1000, 1000));
			line.SetPosition(1, new Vector3(1000, 1000, 1000));
			headhit = 0;
		}
		// Damage happens only on the move from 1 to 2; staying at 2 blocks repeat hits until
		// attack returns to 0.
		if (headhit == 1) {
			if (control_look.life >= 0) {
				control_look.life--;
				sound.hited = 1;
				if (control_look.hitlab == 0) {
					control_look.hitlab = 1;
				}
				if (control_look.life <= 0) {
					sound.deadsound = 1;
				}
			}
			headhit = 2;

		}
		showtime++;
		// An idle enemy fires with a 1-in-70 chance per frame while bullets is not negative;
		// starting at 2 it fires three times before bullets hits -1 and playanimator forces state
		// 5.
		if (npcarry[0].attack == 0) {
			int num = Random.Range(0, 70);
			if (num == 10 && npcarry[0].bullets >= 0) {
				npcarry[0].attack = 1;
				muzzle.GetComponent<ParticleSystem>().Play();
				npcarry[0].bullets--;

			}
		} else {
			// attack counts up each frame and returns to 0 at 20, after which a new shot can be
			// rolled.
			npcarry[0].attack++;
			if (npcarry[0].attack >= 20) {
				npcarry[0].attack = 0;
			}
		}
		cameranum++;

		Vector3 target = hits;
		Vector3 cameratar = target - camera.transform.position;

		// d = 5 + movedd / (95 * scal) * mindis, mindis being 10, or 20 with lookdis; e.g. movedd
		// = 95 * scal gives d = 15. The cap keeps camera1 at most 70% of the way to hits.
		int mindis = 10;
		if (MainMenu.lookdis == 1) {
			mindis = 20;

		}
		d = 5 + control_look.movedd * 1 / (130 * scal - 35 * scal) * mindis;
		if (d >= (target - camera.transform.position).magnitude * 0.7f) {
			d = (target - camera.transform.position).magnitude * 0.7f;
		}
		camera1.transform.position = camera.transform.position + cameratar.normalized * (d);
		// drawhud clears aimflag when the current gun is not gunflag 3, switching back here on the
		// next frame.
		if (control_look.aimflag == 1) {
			camera.enabled = false;
			camera1.enabled = true;

		}

		if (control_look.aimflag == 0) {
			camera1.enabled = false;
			camera.enabled = true;

		}
	}


	/// <summary>
	/// Five spawn points per scene kind; intalnpc picks one with Random.Range(0, 5), which returns
	/// 0 to 4.
	/// </summary>
	private Vector3[] per = new Vector3[]{new Vector3(-21f,-2f,35.4f),new Vector3(31f,1.2f,52.6f),new Vector3(36f,-2f,-23f),
	new Vector3(4f,-4f,-32.7f),new Vector3(-44f,-1.9f,7.4f)};
	private Vector3[] per_ocean = new Vector3[]{new Vector3(20f,-2.5f,38f),new Vector3(0f,-2.5f,38f),new Vector3(2f,0.3f,5.5f),
	new Vector3(-13.8f,-1f,5.5f),new Vector3(-13.8f,-1f,-11f)};
	/// <summary>
	/// Plays the clip for the current state every frame, then advances state from clip progress:
	/// death forces state 2, a finished hit clip (state 1) sends a living enemy to random state 0,
	/// 3 or 4, and running out of bullets forces state 5, whose finished clip refills bullets to 2.
	/// relife runs last.
	/// </summary>
	void playanimator() {
		if (npcarry[0].state == 0 || npcarry[0].state == 3 || npcarry[0].state == 4 || npcarry[0].state == 5) {
			if (npcarry[0].state == 0)
				currentAnimator.Play("New State 1");
			else if (npcarry[0].state == 3)
				currentAnimator.Play("New State 0");
			else if (npcarry[0].state == 4)
				currentAnimator.Play("New State 3");
			else if (npcarry[0].state == 5)
				currentAnimator.Play("New State 4");

		} else if (npcarry[0].state == 1) {
			currentAnimator.Play("New State 2");
		} else if (npcarry[0].state == 2) {
			currentAnimator.Play("New State");
		}



		// Set after Play, so the death clip starts on the next call.
		if (npcarry[0].life < 0) {
			npcarry[0].state = 2;
		}
		AnimatorStateInfo info = currentAnimator.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("New State 2")) {
			// normalizedTime of 1 or more means the clip has played through once.
			if (info.normalizedTime >= 1.0f) {
				if (npcarry[0].life >= 0) {
					int nums = Random.Range(0, 3);
					if (nums == 0) {
						npcarry[0].state = 0;
					} else if (nums == 1) {
						npcarry[0].state = 3;
					} else {
						npcarry[0].state = 4;
					}
				} else {
					npcarry[0].state = 2;
				}
			}
		}
		if (npcarry[0].bullets < 0) {
			npcarry[0].state = 5;
		}
		AnimatorStateInfo info34 = currentAnimator.GetCurrentAnimatorStateInfo(0);
		if (info34.IsName("New State 4")) {
			if (currentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
				int nums = Random.Range(0, 3);
				if (nums == 0) {
					npcarry[0].state = 3;
				} else if (nums == 1) {
					npcarry[0].state = 4;
				} else {
					npcarry[0].state = 0;
				}

				npcarry[0].bullets = 2;
			}
		}
		relife();

	}


	/// <summary>
	/// Line of sight counts only when the first collider on the ray is the camera, man or gewehr43;
	/// anything in between leaves ishit at 0.
	/// </summary>
	void DetectRay(Vector3 origin, Vector3 direction) {
		ishit = 0;
		RaycastHit hit;
		float dx;
		float dz;
		if (Physics.Raycast(origin, direction, out hit)) {
			hitnames = hit.transform.name;
			dx = Mathf.Abs(hit.transform.position.x - transform.position.x);
			dz = Mathf.Abs(hit.transform.position.z - transform.position.z);
			if (hit.transform.name.Contains("Camera") || hit.transform.name.Equals("man") || hit.transform.name.Equals("gewehr43")) {

				// dx + dz is the ground distance in x plus z; beyond 10 a living enemy steps
				// toward the player.
				if (npcarry[0].life >= 0 && (dx + dz) > 10f) {
					characterController.SimpleMove(direction.normalized * 2);
					
					characterController.SimpleMove(direction.normalized);
				}
				ishit = 1;
				hitnames = hit.transform.name;

				// Every enemy that sees the player publishes its direction and bumps
				// control_look.flag.
				control_look.local = direction.normalized;
				control_look.flag++;
			}

		}
	}

	void OnGUI() {
		GUIStyle style = new GUIStyle();
		style.normal.background = null;
		style.alignment = TextAnchor.LowerLeft;
		style.normal.textColor = new Color(1f, 1f, 1f);
		style.fontSize = (int)(35 * MainMenu.UiScale);
		style.font = font;
		// Only Charactera draws the banner, but each instance advances its own wavenum by 2 per
		// OnGUI call, which can run more than once per frame.
		if (wavenum != 0 && transform.name.Equals("Charactera")) {
			GUI.Button(new Rect(wavenum * MainMenu.UiScale, 200 * MainMenu.UiScale, 40, 40), "WAVE " + (wave + 1), style);
		}
		if (wavenum != 0) {
			wavenum += 2;

		}
		if (wavenum >= 600) {
			wavenum = 0;
		}
		style.fontSize = (int)(32 * MainMenu.UiScale);
		// E.g. time 3725 gives hour 1 and minu 2, drawn as 01:02 with zero padding.
		int hour = NpcController.time / 60 / 60;
		int minu = NpcController.time / 60 % 60;
		string hourstr = string.Empty;
		string minustr = string.Empty;
		if (hour <= 9) {
			hourstr = "0";
		}
		if (minu <= 9) {
			minustr = "0";
		}
		style.alignment = TextAnchor.MiddleLeft;
		GUI.Button(new Rect(Screen.width / 2, 20 * MainMenu.UiScale, 40, 40), hourstr + hour + ":" + minustr + minu, style);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 36 * MainMenu.UiScale, 20 * MainMenu.UiScale - 16 * MainMenu.UiScale, 36 * MainMenu.UiScale, 32 * MainMenu.UiScale), control_look.times, ScaleMode.ScaleToFit);
		// Shown on Charactera once wave has reached 2 and dead_enemy passes 310; hadpass = 1 hides
		// the HUD in drawhud.
		if (dead_enemy > 310 && wave >= 2 && transform.name.Equals("Charactera")) {
			hadpass = 1;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 180 * scal, Screen.height / 2 - 100 * scal, 360 * scal, 200 * scal), control_look.passed, ScaleMode.StretchToFill);
			// Touch positions have a bottom-left origin, so y is flipped with Screen.height - y;
			// the boxes surround the PLAY and MENU labels drawn below.
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).position.x < Screen.width / 2 + 90 * scal + 60) {
					if (Input.GetTouch(i).position.x > Screen.width / 2 + 90 * scal - 40) {
						if ((Screen.height - Input.GetTouch(i).position.y) > Screen.height / 2 + 100 * scal - 40 * scal - 20) {
							if ((Screen.height - Input.GetTouch(i).position.y) < Screen.height / 2 + 100 * scal - 40 * scal + 60) {
								if (transform.name.Equals("Charactera")) {
									// PLAY raises the level up to 11, saves it only if above the
									// stored value, and zeroes the level statistics. passflag = 1
									// makes the next respawn not count as a new wave; a living
									// enemy's relife clears it.
									if (lever < 11) {
										lever++;
									}
									wave = 0;
									int leverr = PlayerPrefs.GetInt("lever");
									if (MainMenu.scenekind == 1) {
										leverr = PlayerPrefs.GetInt("lever1");
									}
									if (lever > leverr) {
										if (MainMenu.scenekind == 0) {
											PlayerPrefs.SetInt("lever", lever);
										} else if (MainMenu.scenekind == 1) {
											PlayerPrefs.SetInt("lever1", lever);
										}
									}

									passflag = 1;
									time = 0;
									headhot = 0;
									kill = 0;
									levergolden = 0;
									hadpass = 0;
									break;

								}
								continue;

							}
						}
					}
				}
				// MENU resets the wave state and loads scene index 0.
				if (Input.GetTouch(i).position.x < Screen.width / 2 - 90 * scal + 60) {
					if (Input.GetTouch(i).position.x > Screen.width / 2 - 90 * scal - 40) {
						if ((Screen.height - Input.GetTouch(i).position.y) > Screen.height / 2 + 100 * scal - 40 * scal - 20) {
							if ((Screen.height - Input.GetTouch(i).position.y) < Screen.height / 2 + 100 * scal - 40 * scal + 60) {
								hadpass = 0;
								wave = 0;
								Application.LoadLevel(0);
							}

						}
					}
				}
			}
			// Each statistic is a pair: a right-aligned caption ending at the centre and its value
			// starting there.
			GUIStyle style1 = new GUIStyle();
			style1.normal.background = null;
			style1.alignment = TextAnchor.MiddleRight;
			style1.normal.textColor = new Color(1f, 1f, 1f);
			style1.fontSize = (int)(20 * MainMenu.UiScale);
			style1.font = font;
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2, 40, 40), "HEADSHOTS:", style1);
			style1.alignment = TextAnchor.MiddleLeft;
			style1.fontSize = (int)(35 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 40, 40), string.Empty + headhot, style1);
			style1.alignment = TextAnchor.MiddleRight;
			style1.fontSize = (int)(20 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 - 20 * MainMenu.UiScale, 40, 40), "TIME:", style1);
			style1.alignment = TextAnchor.MiddleLeft;
			style1.fontSize = (int)(35 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 20 * MainMenu.UiScale, 40, 40), string.Empty + NpcController.time / 60, style1);
			style1.alignment = TextAnchor.MiddleRight;
			style1.fontSize = (int)(20 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 - 40 * MainMenu.UiScale, 40, 40), "KILLED:", style1);
			style1.alignment = TextAnchor.MiddleLeft;
			style1.fontSize = (int)(35 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 40 * MainMenu.UiScale, 40, 40), string.Empty + kill, style1);
			style1.alignment = TextAnchor.MiddleRight;
			style1.fontSize = (int)(20 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 + 20 * MainMenu.UiScale, 40, 40), "GOLDENS:", style1);
			style1.alignment = TextAnchor.MiddleLeft;
			style1.fontSize = (int)(35 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 + 20 * MainMenu.UiScale, 40, 40), string.Empty + levergolden, style1);
			style1.fontSize = (int)(30 * MainMenu.UiScale);
			style1.alignment = TextAnchor.MiddleCenter;
			GUI.Button(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 70 * MainMenu.UiScale, 40, 40), "PASS!", style1);
			style1.fontSize = (int)(25 * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 90 * scal, Screen.height / 2 + 100 * scal - 40 * scal, 40, 40), "MENU", style1);
			GUI.Button(new Rect(Screen.width / 2 + 90 * scal, Screen.height / 2 + 100 * scal - 40 * scal, 40, 40), "PLAY", style1);

		}
		drawhud();

	}
	/// <summary>
	/// Casts the shot ray through the screen centre against mask 0x0300, layers 8 and 9, up to 5000
	/// units, records hits, and applies damage when fired is 1 and this living enemy was struck.
	/// </summary>
	void detecthitnpc() {
		RaycastHit hit;
		Vector2 touchpoint = new Vector2(Screen.width / 2, Screen.height / 2);
		Camera activeCamera;
		if (camera.isActiveAndEnabled) {
			activeCamera = camera;
		} else {
			activeCamera = camera1;
		}
		Vector3 temp;
		temp = activeCamera.transform.position;
		// The ray uses the active camera's projection but the main camera's position; the original
		// position is restored after the cast.
		activeCamera.transform.position = camera.transform.position;
		if (Physics.Raycast(activeCamera.ScreenPointToRay(touchpoint), out hit, 5000, 0x0300)) {
			hitname = hit.transform.name;
			hits = hit.point;
			if (hitname.Equals(npcarry[0].name)) {
				if (NpcController.fired == 1) {
					if (npcarry[0].life >= 0) {
						Vector3 target = hit.normal;
						float step = speed * Time.deltaTime;
						// Turns the blood effect toward the hit normal by at most speed *
						// deltaTime radians, then moves it to the hit point; havedhit makes
						// HitParticleEffect restart its particles.
						Vector3 newDir = Vector3.RotateTowards(blood.transform.forward, target, step, 0.0f);
						blood.transform.rotation = Quaternion.LookRotation(newDir);

						blood.transform.position = hit.point;
						HitParticleEffect.havedhit = 1;
						if (npcarry[0].life >= 0) {
							sound.enemy = 1;
							ty = hit.point.y;

							// Hits under 2 units above the enemy's origin are body shots costing 2
							// life, so a fresh enemy dies on the third (4, 2, 0, -2); higher hits
							// kill at once and count as headshots.
							if (hit.point.y - transform.position.y < 2) {

								npcarry[0].state = 1;
								npcarry[0].life -= 2;
								MainMenu.golden += 4;
								NpcController.levergolden += 4;
							} else {
								npcarry[0].state = 1;
								npcarry[0].life = -2;
								MainMenu.golden += 2;
								NpcController.levergolden += 2;
								sound.headsound = 1;
								NpcController.headhot++;
							}
							if (npcarry[0].life < 0)
								NpcController.kill++;

						}
					}

				}

			}
		}
		activeCamera.transform.position = temp;
		// relife restores the zeroed radius to 0.5 on respawn.
		if (npcarry[0].life < 0) {
			npcarry[0].state = 2;
			characterController.radius = 0;

		}



	}
	/// <summary>
	/// Minimap offsets scale 20 world units to 16 * scal, clamped to ±16 * scal; an enemy 10 units
	/// further along x than the camera gives x = -8 * scal around the map centre.
	/// </summary>
	void drawhud() {
		float x;
		float z;
		x = -(transform.position.x - camera.transform.position.x) / 20 * 16 * scal;
		z = (transform.position.z - camera.transform.position.z) / 20 * 16 * scal;
		if (x > 16 * scal) {
			x = 16 * scal;
		}
		if (x < -16 * scal) {
			x = -16 * scal;
		}
		if (z > 16 * scal) {
			z = 16 * scal;
		}
		if (z < -16 * scal) {
			z = -16 * scal;
		}

		// Only Charactera draws the shared HUD, so it appears once however many enemies exist.
		if (transform.name.Equals("Charactera") && control_look.life > 0 && hadpass == 0) {
			if (control_look.aimflag == 1) {
				GUI.color = new Color(1, 1, 1, 1);
				// Any gun other than gunflag 3 clears aimflag, making Update switch back to the
				// main camera.
				if (animations.gunflag == 3) {
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), control_look.aims, ScaleMode.StretchToFill);

				} else {
					control_look.aimflag = 0;

				}
			}
            
			GUI.DrawTexture(new Rect(60 * scal - 40 * scal, 80 * scal - 40 * scal, 80 * scal, 80 * scal), control_look.map, ScaleMode.ScaleToFit);
			GUIStyle style = new GUIStyle();
			style.normal.background = null;
			style.alignment = TextAnchor.MiddleRight;
			style.normal.textColor = new Color(1f, 1f, 1f);
			style.fontSize = (int)(25 * MainMenu.UiScale);
			style.font = font;
			// Magazine size is 3, 10, 15 or 20 for gunflag 0, 1, 2 or any other value.
			int sum = 3;
			if (animations.gunflag == 0) {
				sum = 3;
			} else if (animations.gunflag == 1) {
				sum = 10;
			} else if (animations.gunflag == 2) {
				sum = 15;
			} else {
				sum = 20;
			}
			GUI.Button(new Rect(Screen.width - 44, Screen.height - 44, 40, 40), string.Empty + animations.bullets + "/" + sum, style);
		}
		if (npcarry[0].life >= 0 && control_look.life > 0 && hadpass == 0)
			GUI.DrawTexture(new Rect(60 * scal - 5*scal + x, 80 * scal - 5 * scal + z, 10*scal, 10*scal), control_look.obj, ScaleMode.ScaleToFit);
		if (control_look.life > 0 && hadpass == 0) {
			// The rotation is undone at once so later GUI is drawn upright.
			GUIUtility.RotateAroundPivot(control_look.rotationX, new Vector2(60 * scal, 80 * scal));
			GUI.DrawTexture(new Rect(60 * scal - 7 * scal, 80 * scal - 7 * scal, 14 * scal, 14 * scal), control_look.MeTexture, ScaleMode.ScaleToFit);
			GUIUtility.RotateAroundPivot(-control_look.rotationX, new Vector2(60 * scal, 80 * scal));
		}
		if (transform.name.Equals("Charactera")) {
			if (control_look.aimflag == 1) {
				GUI.DrawTexture(new Rect(16, Screen.height / 2 - 65*scal, 12*scal, 130*scal), control_look.scals, ScaleMode.StretchToFill);
				// The knob moves down the bar by movedd, the same value that sets the scope
				// distance in Update.
				GUI.DrawTexture(new Rect(16+6*scal-15*scal, Screen.height / 2 - 65*scal+control_look.movedd, 30*scal, 20*scal),control_look.sbutton,ScaleMode.StretchToFill);
			}
		}
	}
	/// <summary>
	/// Runs once per enemy per frame. Any living enemy resets dead_enemy to 0, so it climbs high
	/// only once every enemy is dead, capped at 400. Above 300 with wave below 2 each enemy
	/// respawns; from wave 2 OnGUI shows the pass panel past 310.
	/// </summary>
	void relife() {
		if (dead_enemy <= 310 && wave < 2) {
			// FrameFlag is shared and toggles on every call, so time rises on every second call
			// while the player lives.
			if (control_look.life > 0 && control_look.FrameFlag == 0) {
				time++;
			}
			hadpass = 0;
			control_look.FrameFlag++;
			if (control_look.FrameFlag >= 2) {
				control_look.FrameFlag = 0;
			}

		}

		if (npcarry[0].life < 0) {
			dead_enemy++;
		} else {
			dead_enemy = 0;
			passflag = 0;

		}
		if (dead_enemy >400) {
			dead_enemy = 400;

		}
		// The count passes through 6 once after the final wave dies, giving a single pass sound.
		if (wave >= 2 && dead_enemy == 6) {
			sound.passsound = 1;
		}
		// From wave 2 on nobody respawns, so the count can reach the pass threshold.
		if (wave >= 2) {
			return;
		}
		if (dead_enemy > 300) {
			// Children return to layer 9, inside detecthitnpc's mask, so the respawned enemy can
			// be hit again.
			foreach (Transform child in gameObject.transform) {
				child.gameObject.layer = 9;
			}
			characterController.radius = 0.5f;
			npcarry[0].life = 4;
			intalnpc();
			PlayerPrefs.SetInt("golden", MainMenu.golden);
			// Only Charactera advances the shared wave, and only when this respawn does not follow
			// PLAY.
			if (passflag == 0) {
				if (transform.name.Equals("Charactera")) {
					wave++;
				}
				if (wave < 3) {
					wavenum = 1;
				}
			}


		}
	}

	/// <summary>
	/// Picks idle state 0 or 3, then a random spawn point for the scene kind, replacing the initial
	/// position; scene kind 0 also resets the player's view angles.
	/// </summary>
	void intalnpc() {
		if (Random.Range(0, 2) == 0) {
			npcarry[0].state = 0;
		} else {
			npcarry[0].state = 3;
		}
		transform.position = npcarry[0].InitialPosition;
		if (MainMenu.scenekind == 0) {
			transform.position = per[Random.Range(0, 5)];
		} else if (MainMenu.scenekind == 1) {
			transform.position = per_ocean[Random.Range(0, 5)];
		}
		if (MainMenu.scenekind == 0) {
			if (NpcController.gamestart != 0) {
				control_look.rotationY = -10;
				control_look.rotationX = 0;
			} else {
				control_look.rotationY = 0;
			}
		}
	}
}
