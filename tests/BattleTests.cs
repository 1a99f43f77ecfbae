/*
 * Drives the battle through the stub engine as a player would, with touches given in pixels from
 * the top left of the 1024 by 576 screen and frames of 1/60 s each. It checks the game through the
 * scripts' static fields, the sounds and levels in Engine.log, and what GUI.drawn recorded for the
 * last frame. Play sets up each test, and Play.Prefs supplies saved progress such as lever, lever1
 * or lockgund where a test needs it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static void Fire() => Play.Tap(916, 468);

	// the enemy stands where the crosshair meets it this high above its feet
	static void InSight(string name, float height)
	{
		// The other of the first two enemies goes 30 units behind the eye, off the forward ray, so
		// the shot can only meet the named one.
		Play.Npc(name == "Charactera" ? "Characterb" : "Charactera").transform.position = Play.Eye.position - Play.Eye.forward * 30;
		Play.Npc(name).transform.position = Play.Eye.position + Play.Eye.forward * 20 - new Vector3(0, height, 0);
	}

	/// <summary>
	/// An enemy counts as dead when its life is below zero, so KillAll's -2 counts as dead while an
	/// enemy at life 0 still counts as alive.
	/// </summary>
	static NpcController[] Alive() => Engine.scene.Select(o => o.GetComponent<NpcController>()).Where(n => n != null && n.npcarry[0].life >= 0).ToArray();

	static void KillAll()
	{
		foreach (NpcController n in Alive())
			n.npcarry[0].life = -2;
	}

	[Fact]
	public void DraggingTurnsTheViewAndThePitchStopsAt60()
	{
		Play.Battle();
		float yaw = control_look.rotationX;
		Engine.Down(1, 500, 300);
		Play.Frames(1);
		Engine.Move(1, 503, 300);
		Play.Frames(1);
		// A drag of 3 pixels to the right adds 0.8 degrees of yaw.
		Assert.Equal(yaw + 0.8f, control_look.rotationX, 3);
		Engine.Move(1, 450, 300);
		Play.Frames(1);
		// The expected value adds 360 because the 53 pixel drag back to the left takes the yaw
		// past zero, and rotationX wraps around instead of going negative.
		Assert.Equal(yaw + 0.8f - 9.6f + 360, control_look.rotationX, 3);
		for (int i = 1; i <= 20; i++)
		{
			Engine.Move(1, 450, 300 - 25 * i);
			Play.Frames(1);
		}
		// Twenty moves of 25 pixels up, 500 in all, would go past 60, so the pitch stops at 60.
		Assert.Equal(60, control_look.rotationY);
		// The sine of 60 degrees is about 0.866, which shows that the eye's forward follows
		// rotationY.
		Assert.Equal(Math.Sin(Math.PI / 3), Play.Eye.forward.y, 3);
		for (int i = 1; i <= 40; i++)
		{
			Engine.Move(1, 450, 25 * i - 200);
			Play.Frames(1);
		}
		// The drag back covers 1000 pixels down, from y -175 to 800, and the pitch stops at -60.
		Assert.Equal(-60, control_look.rotationY);
	}

	[Fact]
	public void JoystickMovesForwardBackAndSideways()
	{
		Play.Battle();
		Vector3 start = Play.Eye.position, ahead = Play.Eye.forward, right = Play.Eye.TransformDirection(Vector3.right);
		// This is the joystick's resting point. Over 30 frames each, holding 68 pixels up from it
		// walks forward, 72 pixels down walks back, and 76 pixels right steps right.
		Engine.Down(1, 144, 468);
		Play.Frames(1);
		Engine.Move(1, 144, 400);
		Play.Frames(30);
		Assert.True(Vector3.Dot(Play.Eye.position - start, ahead) > 2);
		start = Play.Eye.position;
		Engine.Move(1, 144, 540);
		Play.Frames(30);
		Assert.True(Vector3.Dot(Play.Eye.position - start, ahead) < -2);
		start = Play.Eye.position;
		Engine.Move(1, 220, 468);
		Play.Frames(30);
		Assert.True(Vector3.Dot(Play.Eye.position - start, right) > 2);
	}

	[Fact]
	public void JumpLiftsThePlayerAndHeComesBackDown()
	{
		Play.Battle();
		float ground = Play.Eye.position.y;
		Play.Tap(970, 342);
		Play.Frames(3);
		float top = Play.Eye.position.y;
		// Three frames after the tap, the eye stands more than half a unit higher.
		Assert.True(top > ground + 0.5f);
		Assert.True(Play.Heard("jump"));
		Play.Frames(60);
		// After 60 frames, one second, the eye is back at the height it started from.
		Assert.Equal(ground, Play.Eye.position.y, 3);
		// the jump lasts its five frames whichever finger presses it
		Engine.Down(4, 970, 342);
		Play.Frames(1);
		Engine.Up(4);
		Play.Frames(4);
		Assert.Equal(top, Play.Eye.position.y, 3);
	}

	[Fact]
	public void FiringTakesARoundAndAnEmptyClipReloads()
	{
		Play.Battle();
		float pitch = control_look.rotationY;
		Fire();
		// One shot takes the clip from 3 to 2, which the "2/3" label shows.
		Assert.Equal(2, animations.bullets);
		Assert.True(Play.Heard("gunhit"));
		Assert.True(GameObject.Find("Camera/gewehr43/MuzzleFlash").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(control_look.rotationY > pitch);
		Assert.Equal(-4.5f, GameObject.Find("Cube").transform.position.y, 3);
		Assert.True(Play.Drew("\"2/3\""));
		// A wait of 40 frames outlasts the 0.5 s fire animation that Scenes gives the gun, which
		// is 30 frames.
		Play.Frames(40);
		Fire();
		Play.Frames(40);
		Fire();
		Fire();
		Assert.Equal(0, animations.bullets);
		// There are four Fire calls but only three gunhit sounds, and bullets stays at 0, so the
		// fourth call, on an empty clip, takes no round.
		Assert.Equal(3, Engine.log.Count(l => l == "sound gunhit"));
		Assert.False(Play.Heard("ready"));
		// Scenes gives the reload 1.5 s, which is 90 frames, so 100 frames finish it, and ready is
		// heard only then.
		Play.Frames(100);
		Assert.Equal(3, animations.bullets);
		Assert.True(Play.Heard("ready"));
	}

	[Fact]
	public void BodyShotTakesTwoLifeAndHeadShotKills()
	{
		Play.Battle();
		NpcController a = Play.Npc("Charactera");
		// Aiming one unit above the feet gives a body shot, which leaves life at 2.
		InSight("Charactera", 1);
		Fire();
		Assert.Equal(2, a.npcarry[0].life);
		Assert.Equal(4, MainMenu.golden);
		Assert.True(GameObject.Find("Blood_Explosion").GetComponent<ParticleSystem>().isPlaying);
		Assert.True((GameObject.Find("Blood_Explosion").transform.position - a.transform.position).magnitude < 2);
		Assert.True(Play.Heard("Enemydead"));
		Play.Frames(40);
		// 2.3 units up is the height that Program's screen uses for the head.
		InSight("Charactera", 2.3f);
		Fire();
		Assert.True(a.npcarry[0].life < 0);
		// With the kill, golden rises from 4 to 6, and headhot and kill each reach 1.
		Assert.Equal(6, MainMenu.golden);
		Assert.Equal(1, NpcController.headhot);
		Assert.Equal(1, NpcController.kill);
		Assert.True(Play.Heard("headhot"));
	}

	[Fact]
	public void EachLevelHasItsEnemiesAtTheMapsSpawnPoints()
	{
		Play.Battle();
		// With no saved progress two enemies are alive, and each must stand within one unit of one
		// of the map's five spawn points.
		Assert.Equal(2, Alive().Length);
		Vector3[] points = { new Vector3(-21f, -2f, 35.4f), new Vector3(31f, 1.2f, 52.6f), new Vector3(36f, -2f, -23f), new Vector3(4f, -4f, -32.7f), new Vector3(-44f, -1.9f, 7.4f) };
		Assert.All(Alive(), n => Assert.Contains(points, p => (p - n.transform.position).magnitude < 1));
		// lever=1 raises the count to 3. With the second argument 1, lever1=2 gives 4 enemies, at
		// another set of points.
		Play.Battle(Play.Prefs("lever=1\n"));
		Assert.Equal(3, Alive().Length);
		Play.Battle(Play.Prefs("lever1=2\n"), 1);
		Assert.Equal(4, Alive().Length);
		points = new[] { new Vector3(20f, -2.5f, 38f), new Vector3(0f, -2.5f, 38f), new Vector3(2f, 0.3f, 5.5f), new Vector3(-13.8f, -1f, 5.5f), new Vector3(-13.8f, -1f, -11f) };
		Assert.All(Alive(), n => Assert.Contains(points, p => (p - n.transform.position).magnitude < 1));
	}

	[Fact]
	public void EnemiesShootThreeBurstsOfOneLifeThenReload()
	{
		Play.Battle();
		NpcController a = Play.Npc("Charactera");
		// Characterb goes 1000 units down so that only Charactera shoots.
		Play.Npc("Characterb").transform.position = new Vector3(0, -1000, 0);
		int bursts = 0;
		while (a.npcarry[0].state != 5)
		{
			int life = control_look.life;
			Play.Frames(1);
			// Each frame with attack 2 is one burst. It costs exactly one life, and the lost life
			// shows as a button below full alpha.
			if (a.npcarry[0].attack == 2)
			{
				bursts++;
				Assert.Equal(life - 1, control_look.life);
				Assert.Contains(GUI.drawn, d => d.what == "button" && d.alpha < 1);
			}
		}
		// Three bursts empty the enemy's clip to -1 before it reaches state 5, and leaving state 5
		// refills the clip to 2.
		Assert.Equal(3, bursts);
		Assert.Equal(-1, a.npcarry[0].bullets);
		Assert.True(Play.Heard("hited"));
		while (a.npcarry[0].state == 5)
			Play.Frames(1);
		Assert.Equal(2, a.npcarry[0].bullets);
	}

	[Fact]
	public void AllDeadComeBackAsTheNextWave()
	{
		Play.Battle();
		KillAll();
		// With every enemy at life -2, 100 frames bring wave 1 back with two enemies, labelled
		// "WAVE 2", so the label is one above wave.
		Play.Frames(100);
		Assert.Equal(1, NpcController.wave);
		Assert.Equal(2, Alive().Length);
		Assert.True(Play.Drew("\"WAVE 2\""));
	}

	[Fact]
	public void GunButtonTakesTheNextBoughtGunAndReloads()
	{
		Play.Battle(Play.Prefs("lockgund=1\n"));
		// The gun button is at (754, 504). With lockgund=1 it switches gunflag to 3 with an empty
		// clip (-1), which 100 frames reload to 20. A second tap goes back to gunflag 0 and its 3
		// rounds.
		Play.Tap(754, 504);
		Assert.Equal(3, animations.gunflag);
		Assert.Equal(-1, animations.bullets);
		Play.Frames(100);
		Assert.Equal(20, animations.bullets);
		Play.Tap(754, 504);
		Assert.Equal(0, animations.gunflag);
		Play.Frames(100);
		Assert.Equal(3, animations.bullets);
	}

	[Fact]
	public void AimButtonTogglesTheVssScopeAndTheSliderMovesItCloser()
	{
		Play.Battle(Play.Prefs("lockgund=1\n"));
		// The aim button does nothing while gunflag is 0. After the switch to gunflag 3 it hands
		// the view to camera1 and draws aims.
		Play.Tap(610, 504);
		Assert.Equal(0, control_look.aimflag);
		Play.Tap(754, 504);
		Play.Frames(100);
		Play.Tap(610, 504);
		Assert.True(NpcController.camera1.enabled && !NpcController.camera.enabled);
		Assert.True(Play.Drew("aims"));
		float near = (NpcController.camera1.transform.position - Play.Eye.position).magnitude;
		Engine.Down(1, 50, 200);
		Play.Frames(1);
		// Dragging the slider 60 pixels down puts camera1 more than 2 units farther from the eye.
		Engine.Move(1, 50, 260);
		Play.Frames(1);
		Assert.True((NpcController.camera1.transform.position - Play.Eye.position).magnitude > near + 2);
		Engine.Up(1);
		Play.Frames(10);
		Play.Tap(610, 504);
		Assert.True(NpcController.camera.enabled && !NpcController.camera1.enabled);
		Assert.False(Play.Drew("aims"));
	}

	[Fact]
	public void HudShowsLifeMinimapArrowClockAndRounds()
	{
		Play.Battle();
		// The HUD draws one full-alpha button per life point: 16 at the start, and 5 once life is
		// 5.
		Assert.Equal(16, GUI.drawn.Count(d => d.what == "button" && d.alpha == 1));
		Assert.True(Play.Drew("\"3/3\""));
		Vector3 a = Play.Npc("Charactera").transform.position - Play.Eye.position;
		// The minimap draws each enemy at (99, 135) plus its offset at 1.44 pixels a unit (16 *
		// 1.8 / 20), with x mirrored and each axis clamped at 28.8 pixels. An enemy 10 units along
		// +x is drawn 14.4 pixels to the left, and one beyond 20 units sits at the edge.
		Assert.Contains(GUI.drawn, d => d.what == "obj" && Math.Abs(d.rect.x - 99 - Math.Clamp(-a.x / 20 * 16 * 1.8f, -28.8f, 28.8f)) < 1 && Math.Abs(d.rect.y - 135 - Math.Clamp(a.z / 20 * 16 * 1.8f, -28.8f, 28.8f)) < 1);
		// The player's marker turns by rotationX.
		Assert.Contains(GUI.drawn, d => d.what == "me" && d.angle == control_look.rotationX);
		Assert.True(Play.Drew("\"00:00\""));
		// 60 frames make one second, after which the clock no longer reads 00:00.
		Play.Frames(60);
		Assert.False(Play.Drew("\"00:00\""));
		control_look.life = 5;
		Play.Frames(1);
		Assert.Equal(5, GUI.drawn.Count(d => d.what == "button" && d.alpha == 1));
	}

	[Fact]
	public void ThirdWaveDeadPassesTheLevelAndSavesTheProgress()
	{
		string prefs = Play.Prefs("");
		Play.Battle(prefs);
		// Setting wave to 2 makes this kill the third wave, since wave 1 shows as WAVE 2.
		NpcController.wave = 2;
		KillAll();
		Play.Frames(100);
		Assert.True(Play.Drew("\"PASS!\"") && Play.Drew("passed"));
		Assert.True(Play.Heard("spass"));
		Play.Tap("\"PLAY\"");
		// Pressing PLAY after the pass writes lever=1 to the prefs file, and the next battle has
		// the three enemies that lever=1 gives.
		Assert.Contains("lever=1", File.ReadAllLines(prefs));
		Play.Frames(100);
		Assert.Equal(3, Alive().Length);
		NpcController.wave = 2;
		KillAll();
		Play.Frames(100);
		Play.Tap("\"MENU\"");
		Assert.Equal("level 0", Engine.log.Last());
		Play.Tap("back");
		// After the second pass, MENU loads level 0, and the screen reached through back draws
		// "2".
		Assert.True(Play.Drew("\"2\""));
	}

	[Fact]
	public void LosingRevivesWithoutTheTrysGoldOrReturnsToTheMenu()
	{
		Play.Battle();
		InSight("Charactera", 1);
		Fire();
		Assert.Equal(4, MainMenu.golden);
		KillAll();
		control_look.life = 0;
		Play.Frames(1);
		Assert.True(Play.Drew("\"LOST!\""));
		Play.Tap("\"PLAY\"");
		Assert.Equal(16, control_look.life);
		// Reviving with PLAY restores life to 16 and takes back the 4 golden that this try earned.
		Assert.Equal(0, MainMenu.golden);
		NpcController.time = 35999;
		// Two frames from a time of 35999 end the battle on time.
		Play.Frames(2);
		Assert.True(Play.Drew("\"TIME UP!\""));
		Play.Tap("\"MENU\"");
		Assert.Equal("level 0", Engine.log.Last());
	}

	[Fact]
	public void EscapeReturnsToTheGunScreen()
	{
		Play.Battle();
		Engine.Escape();
		// Two frames are needed because LoadLevel takes effect at the end of the first frame, and
		// the menu's OnGUI draws RIFLE in the second.
		Play.Frames(2);
		Assert.Equal("level 0", Engine.log.Last());
		Assert.True(Play.Drew("\"RIFLE\""));
	}

	[Fact]
	public void EachSoundTriggerPlaysItsClipOnce()
	{
		Play.Start();
		sound.button = sound.GoTrigger = sound.headsound = sound.passsound = sound.deadsound = sound.hitsound = sound.enemy = sound.jump = sound.ready = sound.hited = 1;
		Play.Frames(2);
		// Substring(6) drops the "sound " prefix that AudioSource.Play logs. Each trigger set to 1
		// plays its clip exactly once over the two frames, in this order.
		Assert.Equal(new[] { "button", "go", "headhot", "spass", "sdead", "gunhit", "Enemydead", "jump", "ready", "hited" }, Engine.log.Skip(1).Select(l => l.Substring(6)));
	}
}
