// The host's part: the objects of each level that the scripts look up, made in code, as the
// Unity scenes of the game would hold them. Level 0 is the menu; 1 and 2 are the two battle maps.
using UnityEngine;

public static class Scenes
{
	static GameObject Make(string name, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		return o;
	}

	public static void Build(int level)
	{
		if (level == 0)
		{
			Make("MainMenu").AddComponent<MainMenu>();
			Make("sound").AddComponent<sound>();
			foreach (string model in new[] { "gewehr43", "MCarabine", "m1garand", "mosin" })
				Make(model);
			return;
		}
		// the player: his eyes, the scope's camera, his gun and his body
		GameObject player = Make("Camera");
		player.AddComponent<Camera>();
		player.AddComponent<CharacterController>().center = new Vector3(0, -0.8f, 0);
		player.AddComponent<control_look>();
		Make("Camera1", player.transform).AddComponent<Camera>();
		GameObject gun = Make("gewehr43", player.transform);
		Animator animator = gun.AddComponent<Animator>();
		animator.lengths["fire"] = 0.5f;
		animator.lengths["reload"] = 1.5f;
		gun.AddComponent<animations>();
		GameObject flash = Make("MuzzleFlash", gun.transform);
		flash.AddComponent<ParticleSystem>().duration = 0.2f;
		flash.AddComponent<startfire>();
		GameObject man = Make("man", player.transform);
		man.AddComponent<Animator>();
		man.AddComponent<playanimator>();
		// the enemies, at the first spawn points of the map until the game places them; the first
		// one, whose wave count the others follow, runs last
		foreach (string n in new[] { "d", "c", "b", "a" })
		{
			GameObject enemy = Make("Character" + n);
			enemy.layer = 9;
			enemy.transform.position = new Vector3(-20 + 12 * "abcd".IndexOf(n), -2, 35);
			enemy.AddComponent<NpcController>();
			enemy.AddComponent<Animator>().lengths["New State 2"] = 0.5f;
			enemy.AddComponent<LineRenderer>();
			CharacterController body = enemy.AddComponent<CharacterController>();
			body.height = 2.6f;
			body.center = new Vector3(0, 1.3f, 0);
			Transform part = enemy.transform;
			foreach (string bone in "Root/Hips/Spine/Spine1/RightShoulder/RightArm/RightForeArm/RightHand/RifleBase/MuzzleFlash".Split('/'))
			{
				part = Make(bone, part).transform;
				part.gameObject.layer = 9;
			}
			part.gameObject.AddComponent<ParticleSystem>().duration = 0.3f;
		}
		GameObject blood = Make("Blood_Explosion");
		blood.AddComponent<ParticleSystem>().duration = 0.5f;
		blood.AddComponent<HitParticleEffect>();
		Make("Cube");
		Make("Cube1");
		// the ground, below every spawn point
		GameObject ground = Make("Terrain");
		ground.layer = 8;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.center = new Vector3(0, -5, 0);
		box.size = new Vector3(400, 1, 400);
		GameObject smoke = Make("Smoke");
		smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<ParticleLooper>();
		Make("sound").AddComponent<sound>();
	}
}
