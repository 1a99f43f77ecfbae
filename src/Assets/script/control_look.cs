/*
 * Runs a touch-screen first-person player and draws its HUD. Each Update reads the left-edge
 * slider and the look drag to turn the object, then the on-screen joystick to move its
 * CharacterController, then the fire, jump, gun-change and aim buttons, and finally casts a ray
 * from the screen centre that places two marker cubes and publishes the aim point. Touch controls
 * claim a finger id when pressed and free it when the finger lifts or after a frame count. Much
 * state is public static and shared with NpcController, animations, sound and MainMenu. At zero
 * life the controls stop and inital handles restart or menu taps.
 */
using System;
using UnityEngine;

public class control_look : MonoBehaviour
{
	public Font font;

	/// <summary>
	/// Screen position of the joystick finger as last read by judgeFinger. It is kept when no
	/// finger is on the stick, and Update uses it to pick the walk speed.
	/// </summary>
	private float ddx;

	private float ddy;

	public static Vector3 local;

	public static int flag;

	/// <summary>
	/// Recoil step. firehit sets it to 1, and Update then runs it through 1 to 4 and back to 0, one
	/// step per frame.
	/// </summary>
	private int kick;

	private GameObject cube;

	private GameObject cube1;

	/// <summary>
	/// Frame counter cycling from 0 to 4. A fire finger held still shoots only on frames where it
	/// is 0, so about every fifth frame.
	/// </summary>
	private int moveflag;

	private int testg;

	/// <summary>
	/// Frames since the shot shown by cube started. A value of 0 means cube is hidden and parked;
	/// tail1 does the same for cube1.
	/// </summary>
	private int tail;

	private int tail1;

	private int tailjump;

	private int tailgun;

	private int tailaim;

	public static int aimflag;

	private int test;

	private CharacterController characterController;

	private Vector2 startFingerPos;

	private Vector2 nowFingerPos;

	private Vector2 startFingerPosr;

	private Vector2 last;

	private float xMoveDistance;

	private float yMoveDistance;

	private float curSpeed;

	private int temp;

	private int first;

	public static Vector3 lookatpoint;

	private float w;

	private float h;

	private Texture2D midlelab;

	public static Texture2D movelab;

	public static Texture2D fire;

	public static Texture2D ball;

	public static Texture2D jump;

	public static Texture2D map;

	public static Texture2D obj;

	public static Texture2D MeTexture;

	public static Texture2D changegun;

	public static Texture2D aimlab;

	public static Texture2D passed;

	public static Texture2D times;

	public static Texture2D fail;

	public static Texture2D button;

	public static Texture2D aims;

	public static Texture2D sbutton;

	public static Texture2D scals;

	public static Texture2D bgbut;

	public static int timess;

	/// <summary>
	/// Health cells shown in the HUD bar, out of 16. Zero or less ends play and shows the result
	/// panel.
	/// </summary>
	public static int life = 16;

	public static int FrameFlag;

	/// <summary>
	/// Turn multiplier set by judgeFinger_midd from how far the look finger moved since the last
	/// read, from 1 up to 12.
	/// </summary>
	public static float vals = 1f;

	public static float JoystickCenterX;

	public static float LookStartY;

	/// <summary>
	/// Accumulated downward drag on the left slider, kept between 0 and 110 * scal by movehit.
	/// </summary>
	public static float movedd;

	public static string name;

	/// <summary>
	/// When set nonzero, OnGUI draws a faint full-screen overlay and counts this value up to 20,
	/// then clears it.
	/// </summary>
	public static int hitlab;

	/// <summary>
	/// Finger ids held by each control. A value of -1 means no finger is held.
	/// </summary>
	private int idjump = -1;

	private int idhit = -1;

	private int idhit1 = -1;

	private int idgun = -1;

	private int idaim = -1;

	private int idmove = -1;

	private int move = -1;

	/// <summary>
	/// Finger held by the joystick, or -1 if none. judgeFinger_midd skips this finger so that one
	/// touch never both moves and turns.
	/// </summary>
	public static int MoveFingerId = -1;

	/// <summary>
	/// Finger held by the look drag, or -1 if none. judgeFinger clears it when no touch is on the
	/// screen.
	/// </summary>
	public static int idrotal = -1;

	private string hitname = string.Empty;

	private float speedX = 0.8f;

	private float speedY = 0.5f;

	/// <summary>
	/// Pitch limits in degrees for rotationY, applied after both look input and recoil.
	/// </summary>
	private float minY = -60f;

	private float maxY = 60f;

	/// <summary>
	/// True while the joystick has no finger. It is set false when a finger claims the stick and
	/// back to true on its Ended; startPosFlagr does the same for the look drag.
	/// </summary>
	private bool startPosFlag = true;

	private bool startPosFlagr = true;

	/// <summary>
	/// Knob offset from the joystick centre in GUI pixels, kept within a radius of 50 * scal by
	/// moveball.
	/// </summary>
	private float ballx;

	private float bally;

	private static string st;

	public static float rotationX;

	public static float rotationY;

	/// <summary>
	/// HUD scale factor computed in Start. Every on-screen size and hit box is multiplied by it.
	/// </summary>
	private float scal = 1f;

	/// <summary>
	/// Walk speed picked each frame from the joystick reading: 3, 6 or 9, before the 0.6 factor.
	/// </summary>
	private float speed = 7f;

	private void Start()
	{
		// Screen size is read only once, so the HUD layout and hit boxes do not follow later
		// resolution changes.
		w = Screen.width;
		h = Screen.height;
		fail = (Texture2D)Resources.Load("failed");
		passed = (Texture2D)Resources.Load("passed");
		times = (Texture2D)Resources.Load("times");
		sbutton = (Texture2D)Resources.Load("sbutton");
		bgbut = (Texture2D)Resources.Load("bgbut");
		scals = (Texture2D)Resources.Load("scal");
		button = (Texture2D)Resources.Load("button");
		aims = (Texture2D)Resources.Load("aims");
		ball = (Texture2D)Resources.Load("ball");
		midlelab = (Texture2D)Resources.Load("aim");
		movelab = (Texture2D)Resources.Load("lookat");
		fire = (Texture2D)Resources.Load("start");
		jump = (Texture2D)Resources.Load("jump");
		changegun = (Texture2D)Resources.Load("changgun");
		aimlab = (Texture2D)Resources.Load("aimlab");
		map = (Texture2D)Resources.Load("map");
		obj = (Texture2D)Resources.Load("obj");
		MeTexture = (Texture2D)Resources.Load("me");
		// Scale derives from the loaded joystick texture, so that texture must load first. For a
		// 720-pixel-high screen and a 128-pixel-wide texture, 720 / 128 / 2.5 gives 2.25.
		scal = (float)(h / movelab.width / 2.5);
		NpcController.scal = scal;
		// Movement needs a CharacterController on this same object, and detect needs scene objects
		// named Cube and Cube1.
		characterController = GetComponent<CharacterController>();
		cube = GameObject.Find("Cube");
		cube1 = GameObject.Find("Cube1");
		// The joystick centre sits 80 * scal from the left edge. Its vertical centre, 60 * scal up
		// from the bottom, is written inline wherever it is used.
		JoystickCenterX = 80f * scal;
	}

	private void Update()
	{
		// The slider must be read before the look drag so that judgeFinger_midd can skip its
		// finger. It is released only after, so a finger ending this frame is still skipped once.
		movehit(10f, Screen.height / 2 - 65f * scal, 48f * scal, 130f * scal);
		float turn = 0f;
		string lookInput = judgeFinger_midd();
		movehitend(10f, Screen.height / 2 - 65f * scal, 48f * scal, 130f * scal);
		// Direction strings hold four characters for right, left, up and down, each being its
		// digit or 9; "-1" means no input and fails the length test. For "0999" with vals 12, turn
		// is 12 and rotationX grows by 12 * 0.8 = 9.6 degrees, or 4.8 while aiming.
		if (lookInput.Length > 2 && lookInput.Substring(0, 1).Equals("0"))
		{
			turn = 1f * vals;
		}
		else if (lookInput.Length > 2 && lookInput.Substring(1, 1).Equals("1"))
		{
			turn = -1f * vals;
		}
		if (aimflag == 1)
		{
			turn *= 0.5f;
		}
		rotationX += turn * speedX;
		turn = 0f;
		if (lookInput.Length > 2 && lookInput.Substring(2, 1).Equals("2"))
		{
			turn = 1f * vals;
		}
		else if (lookInput.Length > 2 && lookInput.Substring(3, 1).Equals("3"))
		{
			turn = -1f * vals;
		}
		if (aimflag == 1)
		{
			turn *= 0.5f;
		}
		rotationY += turn * speedY;
		// Yaw is wrapped into 0..360 with a single step. That is enough because one frame adds at
		// most 9.6 degrees.
		if (rotationX < 0f)
		{
			rotationX += 360f;
		}
		if (rotationX > 360f)
		{
			rotationX -= 360f;
		}
		rotationY = Mathf.Clamp(rotationY, minY, maxY);
		// Pitch is negated for the X Euler angle, so a positive rotationY tilts the view upward.
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
		Vector3 direction = transform.TransformDirection(Vector3.forward);
		curSpeed = 0f;
		// The joystick box is 100 * scal wide, centred on JoystickCenterX and 60 * scal above the
		// bottom, in GUI coordinates with y pointing down.
		st = judgeFinger(JoystickCenterX - 50f * scal, h - 60f * scal - 50f * scal, 100f * scal);
		// Steps 1 and 2 lift the pitch by 0.5 each, and steps 3 and 4 lower it by 0.5 each. The
		// view returns to its start after four frames unless the clamp cut a step.
		if (kick != 0)
		{
			float recoil = 0f;
			if (kick == 1 || kick == 2)
			{
				recoil = 0.5f;
			}
			else if (kick == 3 || kick == 4)
			{
				recoil = -0.5f;
			}
			rotationY += recoil;
			rotationY = Mathf.Clamp(rotationY, minY, maxY);
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
			kick++;
			if (kick >= 5)
			{
				kick = 0;
			}
		}
		// Buttons are hit-tested with the same rectangles that OnGUI draws them in.
		firehit(w - 110f * scal, h - 60f * scal - 50f * scal, 100f * scal);
		jumphit(w - 60f * scal + 30f * scal - 30f * scal, h - 60f * scal - 70f * scal - 30f * scal, 60f * scal);
		changegunhit(w - 60f * scal - 90f * scal - 30f * scal, h - 40f * scal - 30f * scal, 60f * scal);
		aimhit(w - 60f * scal - 90f * scal - 30f * scal - 80f * scal, h - 40f * scal - 30f * scal, 60f * scal);
		// Speed tiers come from distX + distY: below 15 gives 3, below 30 gives 6, otherwise 9.
		// After the 0.6 factor the player walks at 1.8, 3.6 or 5.4.
		float distX = Mathf.Abs(JoystickCenterX - ddx);
		float distY = Mathf.Abs(h - 60f * scal - ddy);
		if (distX + distY < 15f)
		{
			speed = 3f;
		}
		else if (distX + distY < 30f)
		{
			speed = 6f;
		}
		else
		{
			speed = 9f;
		}
		// Up on the stick walks forward along the view direction, and down walks back.
		if (st.Length > 2 && st.Substring(2, 1).Equals("2"))
		{
			curSpeed = speed;
		}
		else if (st.Length > 2 && st.Substring(3, 1).Equals("3"))
		{
			curSpeed = -speed;
		}
		curSpeed *= 0.6f;
		// Forward and sideways motion go through two SimpleMove calls. The second uses the view's
		// right axis, with right on the stick as positive.
		characterController.SimpleMove(direction * curSpeed);
		direction = transform.TransformDirection(Vector3.right);
		float strafe = 0f;
		if (st.Length > 2 && st.Substring(0, 1).Equals("0"))
		{
			strafe = speed * 0.6f;
		}
		else if (st.Length > 2 && st.Substring(1, 1).Equals("1"))
		{
			strafe = -speed * 0.6f;
		}
		characterController.SimpleMove(direction * strafe);
		// The cube is visible while a shot runs. firehit sets tail to 1 earlier in this frame,
		// this block shows the cube and moves tail to 2, and detect then places the cube at the
		// hit point on that frame only.
		if (tail == 0)
		{
			cube.SetActive(false);
		}
		else
		{
			cube.SetActive(true);
		}
		// After 20 frames the counter and the fire finger are cleared, so a new finger can take
		// the fire button.
		if (idhit != -1 || tail != 0)
		{
			if (tail < 20)
			{
				tail++;
			}
			else
			{
				tail = 0;
				idhit = -1;
			}
		}
		if (tail1 == 0)
		{
			cube1.SetActive(false);
		}
		else
		{
			cube1.SetActive(true);
		}
		if (idhit1 != -1 || tail1 != 0)
		{
			if (tail1 < 20)
			{
				tail1++;
			}
			else
			{
				tail1 = 0;
				idhit1 = -1;
			}
		}
		// The cube positions depend on tail and tail1 having already been advanced this frame.
		detect();
		detect1();
		// moveflag is advanced after firehit, so autofire sees the value 0 on one frame of every
		// five.
		moveflag++;
		if (moveflag >= 5)
		{
			moveflag = 0;
		}
		inital();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// LoadLevel does not stop this method, so the flag below is still set.
			Application.LoadLevel(0);
			MainMenu.lever = 2;
		}
	}

	/// <summary>
	/// Casts a ray through the screen centre and stores its hit point in NpcController.hits. On the
	/// second frame of a shot, it turns cube toward the hit surface's normal and moves it there. If
	/// the main camera is off, NpcController.camera1 is used instead; it is moved to the main
	/// camera's position for the cast and put back afterwards.
	/// </summary>
	private void detect()
	{
		RaycastHit hitInfo;
		Vector2 vector = new Vector2(Screen.width / 2, Screen.height / 2);
		Camera camera;
		if (NpcController.camera.isActiveAndEnabled)
		{
			camera = NpcController.camera;
		}
		else
		{
			camera = NpcController.camera1;
		}
		if (tail == 0)
		{
			// An idle cube is parked far outside the scene rather than disabled here.
			cube.transform.position = new Vector3(-1000f, -1000f, -1000f);
		}
		Vector3 position = camera.transform.position;
		camera.transform.position = NpcController.camera.transform.position;
		// The cast reaches 5000 units and only hits colliders on the layers in the mask.
		if (Physics.Raycast(camera.ScreenPointToRay(vector), out hitInfo, 5000f, 256))
		{
			hitname = hitInfo.transform.name;
			NpcController.hits = hitInfo.point;
			if (tail == 2)
			{
				Vector3 normal = hitInfo.normal;
				// The step is in radians and scales with walk speed: speed 9 at a 0.016-second
				// frame gives 1.44.
				float maxRadiansDelta = speed * Time.deltaTime * 10f;
				Vector3 forward = Vector3.RotateTowards(cube.transform.forward, normal, maxRadiansDelta, 0f);
				cube.transform.rotation = Quaternion.LookRotation(forward);
				if (tail == 2 || tail == 3)
				{
					cube.transform.position = hitInfo.point;
				}
			}
		}
		else
		{
			// On a miss the aim point is set 100 units along the centre ray, so NpcController.hits
			// is updated either way.
			NpcController.hits = camera.ScreenPointToRay(vector).GetPoint(100f);
		}
		camera.transform.position = position;
	}

	/// <summary>
	/// Does the same cast for cube1 and tail1, but always with the main camera. On a miss it leaves
	/// NpcController.hits as detect set it.
	/// </summary>
	private void detect1()
	{
		RaycastHit hitInfo;
		Vector2 vector = new Vector2(Screen.width / 2, Screen.height / 2);
		Camera camera = NpcController.camera;
		if (tail1 == 0)
		{
			cube1.transform.position = new Vector3(-1000f, -1000f, -1000f);
		}
		Vector3 position = camera.transform.position;
		camera.transform.position = NpcController.camera.transform.position;
		if (Physics.Raycast(camera.ScreenPointToRay(vector), out hitInfo, 5000f, 256))
		{
			hitname = hitInfo.transform.name;
			NpcController.hits = hitInfo.point;
			if (tail1 == 2)
			{
				Vector3 normal = hitInfo.normal;
				float maxRadiansDelta = speed * Time.deltaTime * 10f;
				Vector3 forward = Vector3.RotateTowards(cube1.transform.forward, normal, maxRadiansDelta, 0f);
				cube1.transform.rotation = Quaternion.LookRotation(forward);
				if (tail1 == 2 || tail1 == 3)
				{
					cube1.transform.position = hitInfo.point;
				}
			}
		}
		camera.transform.position = position;
	}

	private void OnGUI()
	{
		// OnGUI runs once per GUI event, often more than once per frame, so this flash is counted
		// in calls rather than frames.
		if (hitlab != 0)
		{
			GUI.color = new Color(1f, 1f, 1f, 0.2f);
			GUI.DrawTexture(new Rect(0f, 0f, w, h), button);
			hitlab++;
			if (hitlab >= 20)
			{
				hitlab = 0;
			}
		}
		GUI.color = new Color(1f, 1f, 1f, 1f);
		int i;
		// The health bar draws 16 empty cells, then overlays one filled cell per remaining life
		// from the left, each 10 * scal wide.
		if (life > 0 && NpcController.hadpass == 0)
		{
			for (i = 0; i < 16; i++)
			{
				GUI.DrawTexture(new Rect(20f * scal + i * 10f * scal, 20f * scal, 10f * scal, 12f * scal), bgbut);
			}
			for (i = 0; i < life; i++)
			{
				GUI.DrawTexture(new Rect(20f * scal + i * 10f * scal, 20f * scal, 10f * scal, 12f * scal), button);
			}
		}
		if (life > 0 && NpcController.hadpass == 0)
		{
			GUI.DrawTexture(new Rect(w / 2f - 30f * scal / 2f, h / 2f - 30f * scal / 2f, 30f * scal, 30f * scal), midlelab, ScaleMode.ScaleToFit);
			GUI.DrawTexture(new Rect(JoystickCenterX - 50f * scal, h - 60f * scal - 50f * scal, 100f * scal, 100f * scal), movelab, ScaleMode.ScaleToFit);
			// The knob is drawn at the joystick centre plus the offset that moveball computed.
			GUI.DrawTexture(new Rect(JoystickCenterX - 20f * scal + ballx, h - 60f * scal - 20f * scal + bally, 40f * scal, 40f * scal), ball, ScaleMode.ScaleToFit);
			GUI.DrawTexture(new Rect(w - 60f * scal - 50f * scal, h - 60f * scal - 50f * scal, 100f * scal, 100f * scal), fire, ScaleMode.ScaleToFit);
			GUI.DrawTexture(new Rect(w - 60f * scal + 30f * scal - 30f * scal, h - 60f * scal - 70f * scal - 30f * scal, 60f * scal, 60f * scal), jump, ScaleMode.ScaleToFit);
			GUI.DrawTexture(new Rect(w - 60f * scal - 90f * scal - 30f * scal, h - 40f * scal - 30f * scal, 60f * scal, 60f * scal), changegun, ScaleMode.ScaleToFit);
			// The aim button is drawn only for gun 3, matching aimhit, which only toggles aiming
			// for that gun.
			if (animations.gunflag == 3)
			{
				GUI.DrawTexture(new Rect(w - 60f * scal - 90f * scal - 30f * scal - 80f * scal, h - 40f * scal - 30f * scal, 60f * scal, 60f * scal), aimlab, ScaleMode.ScaleToFit);
			}
		}
		// The result panel uses GUI.Button with a background-free style purely as text labels.
		// Their return values are ignored, and taps on MENU and PLAY are handled by inital from
		// raw touch positions.
		if (life <= 0)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 180f * scal, Screen.height / 2 - 100f * scal, 360f * scal, 200f * scal), passed, ScaleMode.StretchToFill);
			GUIStyle style = new GUIStyle();
			style.normal.background = null;
			style.alignment = TextAnchor.MiddleRight;
			style.normal.textColor = new Color(1f, 1f, 1f);
			style.fontSize = (int)(20f * MainMenu.UiScale);
			style.font = font;
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2, 40f, 40f), "HEADSHOTS:", style);
			style.alignment = TextAnchor.MiddleLeft;
			style.fontSize = (int)(35f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 40f, 40f), string.Empty + NpcController.headhot, style);
			style.alignment = TextAnchor.MiddleRight;
			style.fontSize = (int)(20f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 - 20f * MainMenu.UiScale, 40f, 40f), "TIME:", style);
			style.alignment = TextAnchor.MiddleLeft;
			style.fontSize = (int)(35f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 20f * MainMenu.UiScale, 40f, 40f), string.Empty + NpcController.time / 60, style);
			style.alignment = TextAnchor.MiddleRight;
			style.fontSize = (int)(20f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 - 40f * MainMenu.UiScale, 40f, 40f), "KILLED:", style);
			style.alignment = TextAnchor.MiddleLeft;
			style.fontSize = (int)(35f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 40f * MainMenu.UiScale, 40f, 40f), string.Empty + NpcController.kill, style);
			style.alignment = TextAnchor.MiddleRight;
			style.fontSize = (int)(20f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height / 2 + 20f * MainMenu.UiScale, 40f, 40f), "GOLDENS:", style);
			style.alignment = TextAnchor.MiddleLeft;
			style.fontSize = (int)(35f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 + 20f * MainMenu.UiScale, 40f, 40f), string.Empty + 0, style);
			style.fontSize = (int)(30f * MainMenu.UiScale);
			style.alignment = TextAnchor.MiddleCenter;
			// The heading shows TIME UP! once NpcController.time reaches 35999, and LOST!
			// otherwise.
			if (NpcController.time >= 35999)
			{
				GUI.Button(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 70f * MainMenu.UiScale, 40f, 40f), "TIME UP!", style);
			}
			else
			{
				GUI.Button(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 70f * MainMenu.UiScale, 40f, 40f), "LOST!", style);
			}
			style.fontSize = (int)(25f * MainMenu.UiScale);
			GUI.Button(new Rect(Screen.width / 2 - 90f * scal, Screen.height / 2 + 100f * scal - 40f * scal, 40f, 40f), "MENU", style);
			GUI.Button(new Rect(Screen.width / 2 + 90f * scal, Screen.height / 2 + 100f * scal - 40f * scal, 40f, 40f), "PLAY", style);
		}
		first++;
	}

	/// <summary>
	/// Fires from the square button at (x1, y1) with side dd, in GUI coordinates. Touch y is
	/// measured from the bottom, so h - y converts it before the test. Once a finger owns the
	/// button, other fingers are ignored.
	/// </summary>
	private void firehit(float x1, float y1, float dd)
	{
		if (life <= 0)
		{
			return;
		}
		if (NpcController.hadpass == 1)
		{
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (idhit != -1 && Input.GetTouch(i).fingerId != idhit)
			{
				continue;
			}
			if (!(Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dd))
			{
				continue;
			}
			// A new press fires at once. A finger held still fires again whenever moveflag is 0,
			// giving one shot every five frames.
			if (Input.GetTouch(i).phase == TouchPhase.Began || (Input.GetTouch(i).phase == TouchPhase.Stationary && moveflag == 0))
			{
				// Shots count only when animations.playstate is 1. Recoil and the fired flag are
				// set even with no bullets left, but the bullet count and the sound change only
				// while bullets remain.
				if (animations.playstate == 1)
				{
					testg++;
					NpcController.fired = 1;
					kick = 1;
					if (animations.bullets > 0)
					{
						animations.bullets--;
						sound.hitsound = 1;
					}
					// The first shot takes the fire finger and cube. Only that finger passes the
					// filter afterwards, so its repeat shots restart cube1 instead.
					if (idhit == -1)
					{
						idhit = Input.GetTouch(i).fingerId;
						tail = 1;
					}
					else
					{
						idhit1 = Input.GetTouch(i).fingerId;
						tail1 = 1;
					}
				}
			}
			else if (Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				NpcController.fired = 0;
			}
		}
	}

	/// <summary>
	/// A press claims the button and starts a jump. From the next frame the controller is moved up
	/// 0.3 units for five frames, 1.5 units in all, and then the button is free again whether or
	/// not the finger has lifted.
	/// </summary>
	private void jumphit(float x1, float y1, float dd)
	{
		if (life <= 0)
		{
			return;
		}
		if (NpcController.hadpass == 1)
		{
			return;
		}
		if (idjump != -1)
		{
			tailjump++;
			characterController.Move(new Vector3(0f, 0.3f, 0f));
			if (tailjump >= 5)
			{
				idjump = -1;
				tailjump = 0;
			}
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (idjump != -1 && Input.GetTouch(i).fingerId != idjump)
			{
				continue;
			}
			if (!(Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dd))
			{
				continue;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began && idjump == -1)
			{
				idjump = Input.GetTouch(i).fingerId;
				sound.jump = 1;
			}
		}
	}

	/// <summary>
	/// A new press asks MainMenu.getGunflag for the next gun, wraps any value of 4 or more to gun
	/// 0, and sets bullets to -1. The button then stays locked for five frames.
	/// </summary>
	private void changegunhit(float x1, float y1, float dd)
	{
		if (life <= 0)
		{
			return;
		}
		if (NpcController.hadpass == 1)
		{
			return;
		}
		if (idgun != -1)
		{
			tailgun++;
			if (tailgun >= 5)
			{
				idgun = -1;
				tailgun = 0;
			}
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (idgun != -1 && Input.GetTouch(i).fingerId != idgun)
			{
				continue;
			}
			if (!(Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dd))
			{
				continue;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began && idgun == -1)
			{
				idgun = Input.GetTouch(i).fingerId;
				animations.gunflag = MainMenu.getGunflag(animations.gunflag);
				if (animations.gunflag >= 4)
				{
					animations.gunflag = 0;
				}
				animations.bullets = -1;
			}
		}
	}

	/// <summary>
	/// Toggles aimflag on a new press, but only while gun 3 is selected; otherwise the press is
	/// still claimed and has no effect. While aimflag is 1, Update halves the turn speed.
	/// </summary>
	private void aimhit(float x1, float y1, float dd)
	{
		if (life <= 0)
		{
			return;
		}
		if (NpcController.hadpass == 1)
		{
			return;
		}
		if (idaim != -1)
		{
			tailaim++;
			if (tailaim >= 5)
			{
				idaim = -1;
				tailaim = 0;
			}
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (idaim != -1 && Input.GetTouch(i).fingerId != idaim)
			{
				continue;
			}
			if (!(Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dd))
			{
				continue;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began && idaim == -1)
			{
				idaim = Input.GetTouch(i).fingerId;
				if (animations.gunflag == 3)
				{
					if (aimflag == 0)
					{
						aimflag = 1;
					}
					else
					{
						aimflag = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Tracks the vertical slider at the left edge. A press inside the strip claims the finger and
	/// records its y, and after that the finger is followed anywhere on the screen.
	/// </summary>
	private void movehit(float x1, float y1, float dd, float dy)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if ((idmove == -1 || Input.GetTouch(i).fingerId == idmove) && ((Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dy) || idmove == Input.GetTouch(i).fingerId))
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began && idmove == -1)
				{
					idmove = Input.GetTouch(i).fingerId;
					LookStartY = Input.GetTouch(i).position.y;
				}
				if (Input.GetTouch(i).phase == TouchPhase.Moved && idmove == Input.GetTouch(i).fingerId)
				{
					// Dragging down adds to movedd and dragging up subtracts. With scal 1, a
					// 30-pixel move down adds 30, and the sum is kept between 0 and 110.
					movedd += -Input.GetTouch(i).position.y + LookStartY;
					LookStartY = Input.GetTouch(i).position.y;
					if (movedd > 130f * scal - 20f * scal)
					{
						movedd = 130f * scal - 20f * scal;
					}
					if (movedd < 0f)
					{
						movedd = 0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the ending of the held finger frees the slider. With no finger held, any ending touch
	/// leaves idmove at -1.
	/// </summary>
	private void movehitend(float x1, float y1, float dd, float dy)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if ((idmove == -1 || Input.GetTouch(i).fingerId == idmove) && Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				idmove = -1;
			}
		}
	}

	/// <summary>
	/// Reads the joystick and returns its direction string. The finger must start inside the box
	/// (x1, y1, dd), but once held it is followed anywhere. Offsets are measured from the fixed
	/// centre (JoystickCenterX, 60 * scal) in bottom-up screen coordinates, not from where the
	/// finger landed, and must exceed 16 pixels to count.
	/// </summary>
	private string judgeFinger(float x1, float y1, float dd)
	{
		int right = 9;
		int left = 9;
		int up = 9;
		int down = 9;
		if (life <= 0)
		{
			return "-1";
		}
		if (NpcController.hadpass == 1)
		{
			return "-1";
		}
		// With no touches at all, every joystick and look claim is reset, so a claim whose Ended
		// phase was not seen cannot linger.
		if (Input.touchCount < 1)
		{
			MoveFingerId = -1;
			idrotal = -1;
			startPosFlag = true;
			startPosFlagr = true;
			return "-1";
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (MoveFingerId != -1 && Input.GetTouch(i).fingerId != MoveFingerId)
			{
				continue;
			}
			if (!(Input.GetTouch(i).position.x > x1 && Input.GetTouch(i).position.x < x1 + dd && h - Input.GetTouch(i).position.y > y1 && h - Input.GetTouch(i).position.y < y1 + dd) && MoveFingerId != Input.GetTouch(i).fingerId)
			{
				continue;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began && startPosFlag)
			{
				startFingerPos = Input.GetTouch(i).position;
				startPosFlag = false;
				MoveFingerId = Input.GetTouch(i).fingerId;
				startFingerPos = new Vector2(JoystickCenterX, 60f * scal);
			}
			// On the frame the finger lifts, the claim is dropped and -1 is returned, so the
			// player stops.
			if (Input.GetTouch(i).phase == TouchPhase.Ended && MoveFingerId == Input.GetTouch(i).fingerId)
			{
				startPosFlag = true;
				MoveFingerId = -1;
			}
			if (MoveFingerId == -1)
			{
				return "-1";
			}
			nowFingerPos = Input.GetTouch(i).position;
			xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPos.x);
			yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPos.y);
			ddx = nowFingerPos.x;
			ddy = nowFingerPos.y;
			// ddx and ddy keep this raw position for the speed tiers in Update.
			moveball(nowFingerPos.x, nowFingerPos.y);
			// With scal 1, a touch 20 pixels right of and 5 above the centre gives right 0 and
			// leaves up at 9, returning 0999.
			if (nowFingerPos.x - startFingerPos.x > 0f)
			{
				if (nowFingerPos.x - startFingerPos.x > 16f)
				{
					right = 0;
				}
			}
			else if (nowFingerPos.x - startFingerPos.x < -16f)
			{
				left = 1;
			}
			if (nowFingerPos.y - startFingerPos.y > 0f)
			{
				if (nowFingerPos.y - startFingerPos.y > 16f)
				{
					up = 2;
				}
			}
			else if (nowFingerPos.y - startFingerPos.y < -16f)
			{
				down = 3;
			}
			// Only the first qualifying touch is read, because the loop returns here.
			return string.Empty + right + left + up + down;
		}
		return "-1";
	}

	/// <summary>
	/// Positions the knob. Inside a radius of 50 * scal it follows the finger; beyond that it is
	/// pushed onto the circle's edge along the same direction, with y pointing down. With scal 1
	/// and centre x 80, a touch at x 180 on the centre row is 100 away, so edgeX is 100 / 100 * 50
	/// + 80 = 130, ballx is 50 and bally is 0.
	/// </summary>
	private void moveball(float x, float y)
	{
		float distance = Mathf.Sqrt((x - JoystickCenterX) * (x - JoystickCenterX) + (h - y - (h - 60f * scal)) * (h - y - (h - 60f * scal)));
		if (distance <= 50f * scal)
		{
			ballx = x - JoystickCenterX;
			bally = 60f * scal - y;
			return;
		}
		float centerX = JoystickCenterX;
		float centerY = h - 60f * scal;
		float length = Mathf.Sqrt((x - centerX) * (x - centerX) + (h - y - centerY) * (h - y - centerY));
		float edgeX = (x - centerX) / length * (50f * scal) + centerX;
		float edgeY = (h - y - centerY) / length * (50f * scal) + centerY;
		ballx = edgeX - JoystickCenterX;
		bally = edgeY - (h - 60f * scal);
	}

	/// <summary>
	/// Reads the look drag and returns its direction string from the finger's motion since the last
	/// call, because the start point is moved to the current position each time.
	/// </summary>
	private string judgeFinger_midd()
	{
		int right = 9;
		int left = 9;
		int up = 9;
		int down = 9;
		if (Input.touchCount < 1)
		{
			return "-1";
		}
		if (life <= 0)
		{
			return "-1";
		}
		if (NpcController.hadpass == 1)
		{
			return "-1";
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			// Touches held by the joystick or slider are never look input, nor are touches inside
			// the joystick, fire, jump or change-gun boxes or the left-edge strip. An unclaimed
			// touch elsewhere is read even if it did not begin this frame.
			if (idrotal != -1 && Input.GetTouch(i).fingerId != idrotal)
			{
				continue;
			}
			if (MoveFingerId == Input.GetTouch(i).fingerId)
			{
				continue;
			}
			if (idmove == Input.GetTouch(i).fingerId)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x > JoystickCenterX - 55f * scal && Input.GetTouch(i).position.x < JoystickCenterX - 55f * scal + 100f * scal && h - Input.GetTouch(i).position.y > h - 60f * scal - 50f * scal && h - Input.GetTouch(i).position.y < h - 60f * scal - 50f * scal + 100f * scal)
			{
				continue;
			}
			test++;
			if (Input.GetTouch(i).position.x > w - 110f * scal && Input.GetTouch(i).position.x < w - 110f * scal + 100f * scal && h - Input.GetTouch(i).position.y > h - 60f * scal - 50f * scal && h - Input.GetTouch(i).position.y < h - 60f * scal - 50f * scal + 100f * scal)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x > w - 60f * scal + 30f * scal - 30f * scal && Input.GetTouch(i).position.x < w - 60f * scal + 30f * scal - 30f * scal + 60f * scal && h - Input.GetTouch(i).position.y > h - 60f * scal - 70f * scal - 30f * scal && h - Input.GetTouch(i).position.y < h - 60f * scal - 70f * scal - 30f * scal + 60f * scal)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x > w - 60f * scal - 90f * scal - 30f * scal && Input.GetTouch(i).position.x < w - 60f * scal - 90f * scal - 30f * scal + 60f * scal && h - Input.GetTouch(i).position.y > h - 40f * scal - 30f * scal && h - Input.GetTouch(i).position.y < h - 40f * scal - 30f * scal + 60f * scal)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x > 10f && Input.GetTouch(i).position.x < 10f + 48f * scal && h - Input.GetTouch(i).position.y > h - Screen.height / 2 + 90f * scal && h - Input.GetTouch(i).position.y < h - Screen.height / 2 + 90f * scal + 180f * scal)
			{
				continue;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began && startPosFlagr)
			{
				startFingerPosr = Input.GetTouch(i).position;
				startPosFlagr = false;
				idrotal = Input.GetTouch(i).fingerId;
			}
			if (Input.GetTouch(i).phase == TouchPhase.Ended && idrotal == Input.GetTouch(i).fingerId)
			{
				startPosFlagr = true;
				idrotal = -1;
			}
			nowFingerPos = Input.GetTouch(i).position;
			xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPosr.x);
			yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPosr.y);
			// Sensitivity comes from the larger axis movement since the last reading: over 20
			// pixels gives 12, over 15 gives 7, over 10 gives 3, over 5 gives 2, and anything less
			// gives 1.
			if (Mathf.Abs(nowFingerPos.x - last.x) > 20f || Mathf.Abs(nowFingerPos.y - last.y) > 20f)
			{
				vals = 12f;
			}
			else if (Mathf.Abs(nowFingerPos.x - last.x) > 15f || Mathf.Abs(nowFingerPos.y - last.y) > 15f)
			{
				vals = 7f;
			}
			else if (Mathf.Abs(nowFingerPos.x - last.x) > 10f || Mathf.Abs(nowFingerPos.y - last.y) > 10f)
			{
				vals = 3f;
			}
			else if (Mathf.Abs(nowFingerPos.x - last.x) > 5f || Mathf.Abs(nowFingerPos.y - last.y) > 5f)
			{
				vals = 2f;
			}
			else
			{
				vals = 1f;
			}
			last = nowFingerPos;
			// Movement of more than 1.5 pixels on an axis marks that direction.
			if (nowFingerPos.x - startFingerPosr.x > 1.5f)
			{
				move = 0;
				right = 0;
			}
			else if (nowFingerPos.x - startFingerPosr.x < -1.5f)
			{
				move = 1;
				left = 1;
			}
			if (nowFingerPos.y - startFingerPosr.y > 1.5f)
			{
				move = 2;
				up = 2;
			}
			else if (nowFingerPos.y - startFingerPosr.y < -1.5f)
			{
				move = 3;
				down = 3;
			}
			float distX = Mathf.Abs(nowFingerPos.x - startFingerPosr.x);
			float distY = Mathf.Abs(nowFingerPos.y - startFingerPosr.y);
			// A clearly dominant axis cancels the other. dx 10 and dy 3 gives 4 > 3, so up and
			// down are dropped and the result is 0999; dx 10 and dy 5 keeps both axes and turns
			// diagonally.
			if (distX * 0.4f > distY)
			{
				up = 9;
				down = 9;
			}
			if (distY * 0.4f > distX)
			{
				right = 9;
				left = 9;
			}
			startFingerPosr = Input.GetTouch(i).position;
			return string.Empty + right + left + up + down;
		}
		return "-1";
	}

	/// <summary>
	/// Works only while life is zero or less, turning new taps on the result panel into choices.
	/// The tap areas are centred on the PLAY and MENU labels, 90 * scal either side of the middle,
	/// and are wider than the 40-pixel label boxes.
	/// </summary>
	public void inital()
	{
		if (life <= 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).phase != TouchPhase.Began)
				{
					continue;
				}
				if (Input.GetTouch(i).position.x < Screen.width / 2 + 90f * scal + 40f && Input.GetTouch(i).position.x > Screen.width / 2 + 90f * scal - 40f && h - Input.GetTouch(i).position.y > Screen.height / 2 + 100f * scal - 40f * scal - 20f && h - Input.GetTouch(i).position.y < Screen.height / 2 + 100f * scal - 40f * scal + 60f)
				{
					// PLAY restores full health and resets the level clock. In scene kind 0 the
					// view is reset too, pitched to -10 when NpcController.gamestart is nonzero.
					life = 16;
					NpcController.time = 0;
					if (MainMenu.scenekind == 0f)
					{
						if (NpcController.gamestart != 0)
						{
							rotationY = -10f;
							rotationX = 0f;
						}
						else
						{
							rotationY = 0f;
						}
					}
					// Gold earned in the failed run is taken back from the total, and the new
					// total is saved under the golden key.
					MainMenu.golden -= NpcController.levergolden;
					NpcController.levergolden = 0;
					PlayerPrefs.SetInt("golden", MainMenu.golden);
					sound.GoTrigger = 1;
					continue;
				}
				if (Input.GetTouch(i).position.x < Screen.width / 2 - 90f * scal + 40f && Input.GetTouch(i).position.x > Screen.width / 2 - 90f * scal - 40f && h - Input.GetTouch(i).position.y > Screen.height / 2 + 100f * scal - 40f * scal - 20f && h - Input.GetTouch(i).position.y < Screen.height / 2 + 100f * scal - 40f * scal + 60f)
				{
					// MENU resets the clock and loads scene 0.
					NpcController.time = 0;
					Application.LoadLevel(0);
				}
			}
		}
	}
}
