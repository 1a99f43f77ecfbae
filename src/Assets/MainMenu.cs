/*
 * Runs a three-stage touch menu whose stage is held in the static lever value: a title screen (0),
 * a scene and level picker (1) and a gun picker (2). Update reads touches and the Escape key to
 * move between stages, change the gun, buy gun unlocks with gold saved in PlayerPrefs and load a
 * game scene. OnGUI draws each stage, runs the pulse animations and also handles scene taps.
 * Layout constants are background-texture pixels multiplied by UiScale, and touch y is flipped
 * with Screen.height minus y because touches count from the bottom while GUI rectangles count from
 * the top.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Font font;
	public Font font1;

	/// <summary>
	/// Pulse factor for text and the exit dialog, moved 0.003 per OnGUI call between about 0.9 and
	/// 1.2; fords holds the direction (0 growing, 1 shrinking).
	/// </summary>
	public float dscal = 1;
	/// <summary>
	/// Direction of the scals pulse (0 growing, 1 shrinking); being static, the pulse resumes where
	/// it stopped when the menu is shown again.
	/// </summary>
	public static int ford =0;
	public Texture2D BackgroundTexture;
	public Texture2D back;
	public Texture2D play;


	public Texture2D scenea;
	public Texture2D guna;
	public Texture2D unlock;


	public Texture2D gunb; 
	public Texture2D gunc; 
	public Texture2D gund;
	public Texture2D gune;
	public Texture2D gunf;


	public Texture2D golde;
	public Texture2D mess;
	public Texture2D sceneb;


	public Texture2D bgac;
	public Texture2D senb;


	public Texture2D send;



	public Texture2D lockd;
	public Texture2D num;
	public Texture2D next;
	public Texture2D UpArrowTexture;
	public Texture2D exit;


	/// <summary>
	/// Set to 0 or 1 just before scene 1 or 2 is loaded, matching the chosen scenekind.
	/// </summary>
	public static float lookdis =0;
	public static int time=0;
	/// <summary>
	/// Index of the highlighted scene thumbnail, 0 to 3; only 0 and 1 start a level, other values
	/// show a message instead.
	/// </summary>
	public static float scenekind =0;
	public static int lockgunb=0;
	public static int lockgunc=0;
	public static int lockgund=0;
	/// <summary>
	/// Menu stage: 0 title, 1 scene and level select, 2 gun select. Update and OnGUI both branch on
	/// it.
	/// </summary>
	public static int lever = 0;

	/// <summary>
	/// Vertical drag offset from the left strip in the gun stage; Update keeps it at or below 0.
	/// </summary>
	public static int gundy = 0;
	public static int TouchStartY = 0;
	/// <summary>
	/// Pulse scale of the selected scene thumbnail, kept between about 0.95 and 1.05.
	/// </summary>
	public static float scals = 1;



	public static int  unlocknum = 0;
	/// <summary>
	/// Counter for the not-enough-gold message: 1 starts it, OnGUI counts it up and resets it to 0
	/// once it passes 60.
	/// </summary>
	public static int  locknum = 0;
	/// <summary>
	/// Selected gun 0 to 3; the arrow taps wrap it around, and it picks the shown model, stats,
	/// name and unlock price.
	/// </summary>
	public static int flaggun=0;
	/// <summary>
	/// Gold balance, loaded from PlayerPrefs key "golden" and written back when a gun is bought.
	/// </summary>
	public static int golden=0;


	/// <summary>
	/// Screen width over the background texture width, so a 1280-pixel screen with a 640-wide
	/// background gives 2 and every layout constant doubles.
	/// </summary>
	public static float UiScale =1;
	public static int lockguna =1;
	public static float ScrollHeight = 0;
	/// <summary>
	/// 1 while the exit dialog is open; it blocks the stage-1 PLAY tap and freezes the thumbnail
	/// pulse.
	/// </summary>
	public int isexit=0;
	public int fords=0;
	public int StartFrameCount=0;
	/// <summary>
	/// Counter for the locked-scene text: set to 1 by a PLAY tap with scenekind 2 or 3, counted up
	/// per OnGUI call and cleared at 200.
	/// </summary>
	public int shownum=0;
	/// <summary>
	/// 1 while a drag that began in the left strip is running, so Moved and Ended phases act only
	/// on drags that started there.
	/// </summary>
	private int operate=0;
	/// <summary>
	/// Set to 1 when the title is left, then counted up each Update; OnGUI ignores scene taps until
	/// it reaches 3, so the tap that left the title is not also read as a scene choice.
	/// </summary>
	public static int noaction = 0;
	/// <summary>
	/// Scale that makes the exit texture half the screen width before dscal is applied.
	/// </summary>
	public float ExitScale=0;
	
	/// <summary>
	/// The four gun models, found by name in Start and shown one at a time in the gun stage.
	/// </summary>
	GameObject gunaa;
	GameObject gunbb;
	GameObject guncc;
	GameObject gundd;
	

	/// <summary>
	/// Loads the menu textures from Resources and saved progress from PlayerPrefs; GetInt gives 0
	/// for a missing key, so a first run starts with no gold and guns 1 to 3 locked.
	/// GameObject.Find returns only active objects, so the four models must be active when the
	/// scene starts; OnGUI hides them afterwards.
	/// </summary>
	void Start () {
		next = (Texture2D)Resources.Load ("nextlab");
		UpArrowTexture = (Texture2D)Resources.Load ("uplab");
		bgac = (Texture2D)Resources.Load ("bgac");
		BackgroundTexture = (Texture2D)Resources.Load ("bga");
		num =(Texture2D)Resources.Load ("lever");
		back = (Texture2D)Resources.Load ("back");
		play = (Texture2D)Resources.Load ("play");
		exit =  (Texture2D)Resources.Load ("dig");
		// Needs BackgroundTexture loaded first, as ExitScale below needs exit.
		UiScale =Screen.width*1.0f/(BackgroundTexture.width*1.0f);

		ExitScale=Screen.width*1.0f/(exit.width*1.0f)*1f/2;

		scenea =(Texture2D)Resources.Load ("scenea");
		sceneb =(Texture2D)Resources.Load ("sceneb");
		senb =(Texture2D)Resources.Load ("senb");
		send =(Texture2D)Resources.Load ("scened");
		lockd = (Texture2D)Resources.Load ("lock");
		guna =(Texture2D)Resources.Load ("guna");
		unlock =(Texture2D)Resources.Load ("unlock");
		golde =(Texture2D)Resources.Load ("golden");
		mess =(Texture2D)Resources.Load ("letter");
		unlocknum = PlayerPrefs.GetInt ("locked");
		golden =PlayerPrefs.GetInt ("golden");
		lockgunb=PlayerPrefs.GetInt ("lockgunb");
		lockgunc=PlayerPrefs.GetInt ("lockgunc");
		lockgund=PlayerPrefs.GetInt ("lockgund");
		gunaa=GameObject.Find ("gewehr43");
		gunbb=GameObject.Find ("MCarabine");
		guncc=GameObject.Find ("m1garand");
		gundd=GameObject.Find ("mosin");

	}
	/// <summary>
	/// Returns the next unlocked gun index after flag, searching cyclically with gun 0 always
	/// counted as unlocked, so for a non-negative flag the loop ends within four steps. Example:
	/// flag 1 with lockgunc 0 and lockgund 1 checks index 2 (locked), then 3, and returns 3; with
	/// guns 1 to 3 all locked it wraps round and returns 0.
	/// </summary>
	public static int getGunflag(int flag)
	{
		int[] lockg=new int[4];
		
		lockg [0] = 1;
		lockg [1] = lockgunb;
		lockg [2] = lockgunc;
		lockg [3] = lockgund;
		
		for (int i = 0; i<4; i++) {
			
			if(lockg[(i+flag+1)%4]==1)
			{
				return (i+flag+1)%4;
				
			}
		}
		return 0;
	}
	// Update is called once per frame
	void Update () {

		// The first three touch blocks form a drag in the strip left of 145*UiScale: Began records
		// the start y, Moved adds the finger's movement to gundy, Ended clears operate.
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x<145*UiScale&&operate==0)
				{
					operate=1;
					TouchStartY=(int)pos.y;
				}
			}
		}
		
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Moved)
			{
				Vector2 pos=touch.position;
				if(pos.x<145*UiScale&&operate==1)
				{
					
					float gsss=(guna.height*1.0f/(guna.width*1.0f)*145*UiScale);
					// gsss is the height of one item 145*UiScale wide with guna's aspect, so the
					// left side is the bottom of six such items. Moving the finger up (negative
					// delta) lowers gundy only while that bottom still reaches the screen height;
					// moving down is always applied, then capped at 0. TouchStartY is reset only
					// when a delta is applied.
					if(70*UiScale+gundy+6*gsss>=Screen.height&&-pos.y+TouchStartY<0)
					{
						gundy+=(int)(-Input.GetTouch(0).position.y+TouchStartY);
						TouchStartY=(int)pos.y;
					}
					else
					{
						if(-pos.y+TouchStartY>=0)
						{
							gundy+=(int)(-Input.GetTouch(0).position.y+TouchStartY);
							{
								TouchStartY=(int)pos.y;
							}
						}
						
					}
					if(gundy>0)
					{
						gundy=0;
					}
					
				}
			}
		}
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Ended)
			{
				Vector2 pos=touch.position;
				if(pos.x<145*UiScale&&operate==1)
				{
					operate=0;
				}
				
				
			}
		}
		
		// A tap within 30*UiScale of the vertical middle on the left 50*UiScale edge steps to the
		// previous gun, wrapping from 0 to 3; the next block steps forward on the right edge,
		// wrapping from 3 to 0.
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x<50*UiScale)
				{
					if(pos.y>Screen.height/2-30*UiScale)
					{
						if(pos.y<Screen.height/2+30*UiScale)
						{
							flaggun--;
							if(flaggun<0)
							{
								flaggun=3;
							}
							
							sound.button=1;
							
						}
						
					}
					
					
				}
			}
		}
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x>Screen.width-50*UiScale)
				{
					if(pos.y>Screen.height/2-30*UiScale)
					{
						if(pos.y<Screen.height/2+30*UiScale)
						{
							flaggun++;
							if(flaggun>3)
							{
								flaggun=0;
							}
							
							
							sound.button=1;
						}
						
					}
					
					
				}
				
				
			}
		}
		// PLAY in the gun stage, hit-tested on the top-right corner. Scene 0 loads build index 1
		// and scene 1 loads index 2; other scenes only start the shownum message. This block runs
		// before the stage-1 PLAY check, so the tap that moves from stage 1 to 2 cannot also
		// launch a level in the same Update.
		if (Input.touchCount>=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x >Screen.width-back.width*UiScale-10f)
				{
					if(Screen.height-Input.GetTouch(0).position.y<back.height*UiScale+10f*UiScale)
					{
						
						
						
						if(scenekind ==0)
						{
							NpcController.time =0;
							NpcController.gamestart =1;
							lookdis=0;
							
							sound.button=1;
							Application.LoadLevel(1);
							sound.GoTrigger =1;
						}
						else if(scenekind ==1)
						{
							NpcController.time =0;
							NpcController.gamestart =1;
							lookdis=1;
							
							
							sound.button=1;
							
							Application.LoadLevel(2);
							sound.GoTrigger =1;
						}
						else
						{
							shownum=1;
							sound.button=1;
						}
						// These resets run on every PLAY tap, including the locked-scene case;
						// static fields survive Application.LoadLevel, so the loaded scene sees
						// them. The bullet count follows animations.gunflag, and 3, 10, 15 and 20
						// match the CLIPS values shown for guns 0 to 3.
						control_look.aimflag =0;
						control_look.life =16;
						if(animations.gunflag ==0)
						{
							animations.bullets =3;
						}
						else if(animations.gunflag ==1)
						{
							animations.bullets =10;
						}
						else if(animations.gunflag ==2)
						{
							animations.bullets =15;
						}
						else
						{
							animations.bullets =20;
						}
					}
				}
			}
		}
		// The same top-right corner in stage 1 advances to the gun stage, but not while the exit
		// dialog is open.
		if (Input.touchCount>=1&&lever==1&&isexit==0) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x >Screen.width-back.width*UiScale-10f)
				{
					if(Screen.height-Input.GetTouch(0).position.y<back.height*UiScale+10f*UiScale)
					{
						
						lever =2;
						
						
						sound.button=1;
						
						
						
					}
				}
			}
		}
		
		

		// Any tap on the title enters stage 1; this check follows the stage-1 checks, so that tap
		// cannot also hit PLAY or the back corner.
		if (lever ==0&&Input.touchCount >=1) {
			Touch touch =Input.GetTouch(0);
			if(touch.phase ==TouchPhase.Began)
			{
				lever =1;
				noaction =1;
				
				
				sound.button=1;
				
				
			}
			
			
			
		}
		if(noaction!=0)
		{
			noaction++;
		}



//退出小屏幕的点击

			

		if (Input.touchCount >=1&&isexit==1) {
			// The dialog hit zones use ExitScale without the dscal pulse. The quit zone runs from
			// 0.33 exit widths left of the centre to the centre, and from a quarter to a half exit
			// height below the screen centre, the dialog's lower quarter at dscal 1; the next
			// block mirrors it to the right to close the dialog.
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x>Screen.width/2-0.66f*exit.width*ExitScale/2)
				{
					if(pos.x<Screen.width/2)
					{
						if(Screen.height-Input.GetTouch(0).position.y<exit.height*ExitScale/2+Screen.height/2)
						{
							if(Screen.height-Input.GetTouch(0).position.y>Screen.height/2+exit.height*ExitScale/4)
							{
								Application.Quit();
							}
						}
					}
				}
			}
		}
		
		if (Input.touchCount >=1&&isexit==1) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x<Screen.width/2+0.66*exit.width*ExitScale/2)
				{
					if(pos.x>Screen.width/2)
					{
						if(Screen.height-Input.GetTouch(0).position.y<exit.height*ExitScale/2+Screen.height/2)
						{
							if(Screen.height-Input.GetTouch(0).position.y>Screen.height/2+exit.height*ExitScale/4)
							{
								isexit=0;
							}
						}
					}
				}
			}
		}


//手机返回键
		if(Input.GetKeyDown(KeyCode.Escape)&&lever==1)
		{
			// Escape in stage 1 toggles the exit dialog. This test precedes the stage-2 Escape
			// test, so an Escape that returns from stage 2 does not also open the dialog in the
			// same frame.
			if(isexit==0)
			{
				isexit=1;
			}
			else
			{
				isexit=0;
			}
		}

		
		//手机返回键
		if(Input.GetKeyDown(KeyCode.Escape)&&lever==2)
		{
			lever =1;
			
				
				sound.button=1;
		}


		// Top-left back corner: in stage 1 it toggles the exit dialog, in stage 2 (next block) it
		// returns to stage 1; the stage-1 block comes first so one tap never does both.
		if (Input.touchCount >=1&&lever==1) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase ==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x < back.width*UiScale+10f)
				{
					if(Screen.height-Input.GetTouch(0).position.y<back.height*UiScale+10f*UiScale)
					{
						sound.button =1;
						if(isexit ==0)
						{
							isexit =1;
						}
						else
						{
							isexit =0;
						}
						
					}
					
				}
				
			}
		}
//返回


		if (Input.touchCount >=1&&lever==2) {
			Touch touch=Input.GetTouch(0);
			if(touch.phase ==TouchPhase.Began)
			{
				Vector2 pos=touch.position;
				if(pos.x < back.width*UiScale+10f)
				{
					if(Screen.height-Input.GetTouch(0).position.y<back.height*UiScale+10f*UiScale)
					{
						
						lever =1;
						
						sound.button =1;
						
						
					}
					
				}
				
			}
		}

//解锁枪械


		if(Input.touchCount >=1 && lever==2)
		{
			// Unlock button in the gun stage, its box matching where OnGUI draws the unlock
			// texture. Guns 1, 2 and 3 cost 50, 100 and 200 gold; with enough gold the flag and
			// the reduced balance are saved to PlayerPrefs and the static copies updated,
			// otherwise locknum starts the not-enough-gold message. Taps for gun 0 or an unlocked
			// gun do nothing.
			Touch touchs=Input.GetTouch(0);
			if(touchs.phase==TouchPhase.Began)
			{
				Vector2 pos=touchs.position;
				if(pos.x >  256*UiScale+130*UiScale)
				{
					if(pos.x < 256*UiScale+130*UiScale+unlock.width*UiScale*0.8f)
					{
						if(Screen.height-Input.GetTouch(0).position.y >  125*UiScale+guna.height*1.0f/(guna.width*1.0f)*200*UiScale/2+50*UiScale)
						{
							if(Screen.height-Input.GetTouch(0).position.y < 125*UiScale+guna.height*1.0f/(guna.width*1.0f)*200*UiScale/2+50*UiScale+unlock.height*UiScale*0.8f)
							{
								if(flaggun == 1 && lockgunb ==0)
								{
									if(golden<50)
									{
										locknum=1;
									}
									else
									{
										PlayerPrefs.SetInt("lockgunb" , 1);
										PlayerPrefs.SetInt("golden" , golden-50);
										golden-=50;
										lockgunb=1;
										
									}
									
									
									
									
									
									sound.button=1;
									
									
								}
								if(flaggun == 2 && lockgunc ==0)
								{
									if(golden<100)
									{
										locknum=1;
									}
									else
									{
										PlayerPrefs.SetInt("lockgunc" , 1);
										PlayerPrefs.SetInt("golden" , golden-100);
										golden-=100;
										lockgunc=1;
									}
									
									
									
									sound.button=1;
									
								}
								if(flaggun == 3 && lockgund ==0)
								{
									if(golden<200)
									{
										locknum=1;
									}
									else
									{
										PlayerPrefs.SetInt("lockgund" , 1);
										PlayerPrefs.SetInt("golden" , golden-200);
										golden-=200;
										lockgund=1;
									}
									
									
									sound.button=1;
									
								}
								if(flaggun >3)
								{
									locknum=1;
								}
							}
						}
					}
				}
				
			}
		}

	}

	/// <summary>
	/// Draws the current stage on each GUI event. Unity can call OnGUI several times per frame, so
	/// the pulses, time, the message counters and the model rotation advance per call rather than
	/// per frame. Scene taps in stage 1 are also read here.
	/// </summary>
	void OnGUI()
	{


		// Example: from 1, about 67 calls bring dscal to 1.2, after which it falls by the same
		// step to 0.9.
		if(fords ==0)
		{
			dscal+=0.003f;
			if(dscal>=1.2)
			{
				fords =1;
			}
		}
		else
		{
			dscal-=0.003f;
			if(dscal<=0.9f)
			{
				fords =0;
			}
		}
		
		// Stage 1 uses BackgroundTexture and the title uses bgac; stage 2 draws no full-screen
		// background, so the gun model behind the GUI stays uncovered.
		if (lever <=1) {
			if(lever ==1)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BackgroundTexture);
				
			}
			else
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bgac);
				
			}
			
			
		}

		time ++;
		// Locked-scene message, shown until shownum reaches 200.
		if (shownum !=0) {
				GUIStyle num=new GUIStyle();
				num.normal.background =null; 
				num.alignment = TextAnchor.MiddleCenter; 
				num.normal.textColor=new Color(1,1,1); 
				num.fontSize =(int)(30*UiScale*dscal);
				num.font =font1;
				GUI.Button (new Rect (Screen.width/2,Screen.height/2,40,40), "Beat the front levers first!", num);
				shownum =shownum+1;
				if(shownum >=200)
				{
					shownum =0;
				}
				
			
		}

		// Outside the gun stage all four models are hidden; in stage 2 the flaggun branch below
		// shows the one for the current gun.
		if(lever !=2)
		{
			gunaa.SetActive(false);
			gunbb.SetActive(false);
			guncc.SetActive(false);
			gundd.SetActive(false);
		}
		
		if (lever ==0) {
			
			GUIStyle style =new GUIStyle();
			style.normal.background =null; 
			style.alignment = TextAnchor.MiddleCenter; 
			style.normal.textColor=new Color(1,1,1); 
			StartFrameCount=StartFrameCount+1;

			style.fontSize =(int)(30*UiScale*dscal);
			style.font =font;

			GUI.Button (new Rect (90*UiScale,Screen.height*0.66f,40,40), "TAP TO START", style);
			style.normal.textColor=new Color(1,1,0); 
			style.alignment = TextAnchor.MiddleCenter; 
			style.fontSize =(int)(35*UiScale);
			style.font =font1;
					
			GUI.Button (new Rect (Screen.width/2,Screen.height/3,60,60), "COUNTER SNIPER SHOOT", style);

		}
		else
		{
			if (lever ==1) {
				GUIStyle playstyle =new GUIStyle();
				playstyle.normal.background =null; 
				playstyle.alignment = TextAnchor.MiddleCenter; 
				playstyle.normal.textColor=new Color(1,1,1); 
				playstyle.fontSize=(int)(20*UiScale);
				playstyle.font =font;
				// The play texture and a text button share the top-right rectangle that Update
				// tests for PLAY; the back texture sits top left.
				GUI.DrawTexture(new Rect(Screen.width-back.width*UiScale-10f,10f*UiScale,back.width*UiScale,back.height*UiScale/2),play,ScaleMode.StretchToFill);

				GUI.Button (new Rect (Screen.width-back.width*UiScale-10f,10f*UiScale,back.width*UiScale,back.height*UiScale/1.8f), "PLAY", playstyle);

				GUI.DrawTexture(new Rect(10f,10f*UiScale,back.width*UiScale/2,back.height*UiScale/2),back,ScaleMode.StretchToFill);

				//场景选项



				if(scenekind ==0)
				{
					// Four thumbnails 120*UiScale wide sit 128*UiScale apart from x 4*UiScale, all
					// sized by scenea's aspect. The selected one is scaled by scals about its
					// centre: at scals 1.05 its width is 126*UiScale, its x starts at 1*UiScale
					// instead of 4, and the offset (1-scals)*height/2 raises its top by 2.5% of
					// its height.
					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale*scals ,back.height*UiScale+20*UiScale + (-scals+1)*scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*0.5f,(120)*UiScale*scals,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*scals),scenea,ScaleMode.StretchToFill);

				}
				else
				{

					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale ,back.height*UiScale+20*UiScale,(120)*UiScale,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale),scenea,ScaleMode.StretchToFill);
				}


				if(scenekind ==1)
				{

					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale*scals +128*UiScale,back.height*UiScale+20*UiScale + (-scals+1)*scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*0.5f,(120)*UiScale*scals,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*scals),senb,ScaleMode.StretchToFill);
				}
				else
				{
					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale +128*UiScale,back.height*UiScale+20*UiScale,(120)*UiScale,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale),senb,ScaleMode.StretchToFill);
				}


				if(scenekind ==2)
				{

					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale*scals +128*UiScale*2,back.height*UiScale+20*UiScale + (-scals+1)*scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*0.5f,(120)*UiScale*scals,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*scals),sceneb,ScaleMode.StretchToFill);
				}
				else
				{
					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale +128*UiScale*2,back.height*UiScale+20*UiScale,(120)*UiScale,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale),sceneb,ScaleMode.StretchToFill);

				}



				if(scenekind ==3)
				{

					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale*scals +128*UiScale*3,back.height*UiScale+20*UiScale + (-scals+1)*scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*0.5f,(120)*UiScale*scals,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*scals),send,ScaleMode.StretchToFill);
				}
				else
				{
					GUI.DrawTexture(new Rect(64*UiScale  - (60)*UiScale +128*UiScale*3,back.height*UiScale+20*UiScale,(120)*UiScale,scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale),send,ScaleMode.StretchToFill);
				}


				// The thumbnail pulse runs only while the exit dialog is closed, stepping 0.002
				// per call.
				if(isexit ==0)
				{
					if(ford ==0)
					{
						scals+=0.002f;
					}
					if(scals>=1.05f)
					{
						ford =1;
						
					}
					if(ford ==1)
					{
						scals-=0.002f;			
					}
					if(scals<=0.95f)
					{
						ford =0;					
					}
				}



				// sceney is the pulsing top edge of the selected thumbnail, used as the top of the
				// vertical hit band.
				float sceney=back.height*UiScale+20*UiScale + (-scals+1)*scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*0.5f;
				if(noaction>=3)
				{
					// Column edges fall at 124, 244, 364 and 484 times UiScale, the right edges of
					// the four thumbnails; any tap in the band left of the first edge selects
					// scene 0, and taps right of the last edge change nothing.
					for(int i=0;i<Input.touchCount;i++)
					{
						Touch touch=Input.GetTouch(i);
						if(touch.phase==TouchPhase.Began)
						{
							if(Screen.height-Input.GetTouch(i).position.y>sceney)
							{
								if(Screen.height-Input.GetTouch(i).position.y<sceney+scenea.height*1.0f/(scenea.width*1.0f)*120*UiScale*scals)
								{
									if(touch.position.x<64*UiScale  - (60)*UiScale +(120)*UiScale)
									{
										sound.button=1;
										scenekind =0;
									}
									else
									
									{
										if(touch.position.x<64*UiScale  - (60)*UiScale +(240)*UiScale)
										{
											scenekind =1;
											sound.button =1;
										}
										else
										{
											if(touch.position.x<64*UiScale  - (60)*UiScale +(360)*UiScale)
											{
												scenekind =2;
												sound.button =1;
											}
											else
											{if(Input.GetTouch(i).position.x<64*UiScale  - (60)*UiScale +(480)*UiScale)
												{
													scenekind =3;
													sound.button =1;
												}
											}
										}
									}
									
									
									
									
								}
								
							}
							
						}
						
					}
					
					
				}
				// maxs is the highest open level index saved for scene 0 ("lever") or scene 1
				// ("lever1"); other scenes and missing keys give 0.
				int maxs=0;
				if (scenekind ==0) {
					maxs=PlayerPrefs.GetInt("lever");
				}
				else if(scenekind ==1)
				{
					maxs=PlayerPrefs.GetInt("lever1");
				}


				float ss=lockd.height*1.0f/(lockd.width*1.0f)*48*UiScale;

				GUIStyle numstyle =new GUIStyle();
				numstyle.normal.background =null; 
				numstyle.alignment = TextAnchor.LowerCenter; 
				numstyle.normal.textColor=new Color(0,0,0); 
				numstyle.fontSize=(int)(30*UiScale);
				numstyle.font =font;
				// Two rows of six tiles: tile i is open when i (i+6 in the second row) is at most
				// maxs and shows its number 1 to 12, otherwise the lock texture. Example: maxs 2
				// shows levels 1 to 3 open and 4 to 12 locked.
				for(int i=0;i<6;i++)
				{
					if(i>maxs)
					{
						GUI.DrawTexture(new Rect(181*UiScale+i*52*UiScale,160*UiScale,48*UiScale, ss),lockd,ScaleMode.StretchToFill);
					}
					else
					{
						GUI.DrawTexture(new Rect(181*UiScale+i*52*UiScale,160*UiScale,48*UiScale, ss),num,ScaleMode.StretchToFill);
						GUI.Label(new Rect(181*UiScale+i*52*UiScale,160*UiScale,48*UiScale, ss), ""+(i+1),numstyle);
					}
				}
				for(int i=0;i<6;i++)
				{
					if(i+6>maxs)
					{
						GUI.DrawTexture(new Rect(181*UiScale+i*52*UiScale,160*UiScale+ss+10*UiScale,48*UiScale, ss),lockd,ScaleMode.StretchToFill);
					}
					else
					{
						GUI.DrawTexture(new Rect(181*UiScale+i*52*UiScale,160*UiScale+ss+10*UiScale,48*UiScale, ss),num,ScaleMode.StretchToFill);
						GUI.Label(new Rect(181*UiScale+i*52*UiScale,160*UiScale+ss+10*UiScale,48*UiScale, ss), ""+(i+7),numstyle);
					}
				}

				// Exit dialog centred on screen and pulsing with dscal; at dscal 1 it is half the
				// screen width.
				if(isexit ==1)
				{
					float exitw=exit.width*ExitScale*dscal;
					float exith=exit.height*ExitScale*dscal;
					GUI.DrawTexture(new Rect(Screen.width/2-(exitw/2),Screen.height/2-(exith/2), exitw,exith),exit,ScaleMode.StretchToFill);
				}


			}
			else if(lever ==2)
			{
				GUIStyle playstyle =new GUIStyle();
				playstyle.normal.background =null; 
				playstyle.alignment = TextAnchor.MiddleCenter; 
				playstyle.normal.textColor=new Color(1,1,1); 
				playstyle.fontSize=(int)(20*UiScale);
				playstyle.font =font;
				
				GUI.DrawTexture(new Rect(Screen.width-back.width*UiScale-10f,10f*UiScale,back.width*UiScale,back.height*UiScale/2),play,ScaleMode.StretchToFill);
				
				GUI.Button (new Rect (Screen.width-back.width*UiScale-10f,10f*UiScale,back.width*UiScale,back.height*UiScale/1.8f), "PLAY", playstyle);
				
				GUI.DrawTexture(new Rect(10f,10f*UiScale,back.width*UiScale/2,back.height*UiScale/2),back,ScaleMode.StretchToFill);


				// ss is the height of a 200*UiScale wide item with guna's aspect; the stats and
				// unlock button are placed below it.
				float ss=guna.height*1.0f/(guna.width*1.0f)*200*UiScale;
				
				// Index 0 shows gundd, 1 gunbb, 2 guncc and 3 gunaa.
				if(flaggun ==0)
				{
					
					gundd.SetActive(true);
					gunbb.SetActive(false);
					guncc.SetActive(false);
					gunaa.SetActive(false);
				}
				
				else if(flaggun==1)
				{
					
					gundd.SetActive(false);
					gunbb.SetActive(true);
					guncc.SetActive(false);
					gunaa.SetActive(false);
				}
				else if (flaggun==2)
				{
					
					gundd.SetActive(false);
					gunbb.SetActive(false);
					guncc.SetActive(true);
					gunaa.SetActive(false);
				}
				
				else if(flaggun==3)
				{
					
					gundd.SetActive(false);
					gunbb.SetActive(false);
					guncc.SetActive(false);
					gunaa.SetActive(true);
				}
				
				
				
				float se=golde.height*1.0f/(golde.width*1.0f)*42*UiScale;
				GUI.DrawTexture(new Rect(256*UiScale,10*UiScale,42*UiScale,se),golde,ScaleMode.StretchToFill);
				
				GUIStyle style =new GUIStyle();
				style.normal.background =null; 
				style.alignment = TextAnchor.LowerLeft; 
				style.normal.textColor=new Color(1,1,1); 
				
				style.fontSize =(int)(24*UiScale);
				style.font =font;
				
				GUI.Button (new Rect (256*UiScale+42*UiScale,10*UiScale+se/2, 40, 40), ""+golden,style);
				// Stats grow with the gun index: clips 3, 10, 15 or 20, RATE 0.1 times index+1 and
				// FORCE 20 times index+1, so gun 2 shows FORCE 60.
				int clips =3;
				if(flaggun ==0)
				{
					clips =3;
				}
				else if(flaggun ==1)
				{
					clips =10;
				}
				else if(flaggun ==2)
				{
					clips =15;
				}
				else 
				{
					clips =20;
				}

				

				
				GUI.Button (new Rect (256*UiScale,130*UiScale+ss , 40, 40), "CLIPS   "+clips,style);

				GUI.Button (new Rect (256*UiScale,130*UiScale+ss+30*UiScale , 40, 40), "RATE   "+(0.1*(flaggun+1)),style);

				GUI.Button (new Rect (256*UiScale,130*UiScale+ss+60*UiScale , 40, 40), "FORCE   "+(20*(flaggun+1)),style);
				
				


				// The unlock texture appears only for a locked gun, at the rectangle Update tests
				// for purchase taps.
				if(islock(flaggun)==1)
				{
					GUI.DrawTexture(new Rect(256*UiScale+130*UiScale,125*UiScale+ss/2+50*UiScale ,unlock.width*UiScale*0.8f,unlock.height*UiScale*0.8f),unlock,ScaleMode.StretchToFill);
					
				}


				
				// All four models turn 0.3 degrees about y per call, so whichever one is shown
				// next has the same angle.
				guncc.transform.Rotate(new Vector3(0,0.3f , 0));
				gunaa.transform.Rotate(new Vector3(0,0.3f , 0));
				gunbb.transform.Rotate(new Vector3(0,0.3f , 0));
				gundd.transform.Rotate(new Vector3(0,0.3f , 0));

				style.alignment = TextAnchor.MiddleCenter; 
				// Both arrows use next's pixel size without UiScale, the left one drawing
				// UpArrowTexture, while Update tests 50 by 60 UiScale-pixel zones at the screen
				// edges.
				GUI.DrawTexture(new Rect(10,Screen.height/2-next.height/2,next.width,next.height),UpArrowTexture,ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(Screen.width-next.width,Screen.height/2-next.height/2,next.width,next.height),next,ScaleMode.StretchToFill);

				style.alignment = TextAnchor.MiddleRight; 
				
				string gunname=string.Empty;
				
				if(flaggun==0)
				{
					gunname="RIFLE";
				}
				else if(flaggun==1)
				{
					gunname="AK47";
				}
				else if(flaggun==2)
				{
					gunname="S1897";
				}
				else
				{
					gunname="VSS";
				}
				
				GUI.Button (new Rect (Screen.width/3,Screen.height/3, 40, 40), gunname,style);

			}
		}
		// Not-enough-gold message, shown for about 60 calls after a failed purchase.
		if(locknum !=0)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-160*UiScale,Screen.height/2-30*UiScale,320*UiScale,60*UiScale),mess,ScaleMode.StretchToFill);
			locknum++;
			if(locknum >60)
			{
				locknum =0;
			}
		}
		
	}

	/// <summary>
	/// Returns 1 if gun flaggun is locked and 0 if not: gun 0 is always open, guns 1 to 3 are open
	/// when lockgunb, lockgunc or lockgund equals 1, and any other index, negative ones included,
	/// counts as locked. The parameter hides the field of the same name.
	/// </summary>
	public int islock(int flaggun)
	{
		if(flaggun>=4)
		{
			return 1;
		}
		if(flaggun ==0)
		{
			return 0;
		}
		if(flaggun ==1)
		{
			if(lockgunb ==1)
			{
				return 0;
			}
			return 1;
		}
		if(flaggun ==2)
		{
			if(lockgunc ==1)
			{
				return 0;
			}
			return 1;
		}
		if(flaggun ==3)
		{
			if(lockgund ==1)
			{
				return 0;
			}
			return 1;
		}
		
		return 1;
	}
}
