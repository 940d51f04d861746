// The intro's actors, all driven by CinematicNPC (the role is picked by the object's name), with the clips and the
// animation events the cinematic waits for. The effects the intro fight instantiates are the fight's prefabs (Fighters).
// Body frames (the number behind '_' that the scripts read): 0/1 idle, 10 hand back up, 28 hand up, 11 hand front up,
// 33 hand front-back walking, 13 hand front, 15 hand back down, 14 hand front down, 5/6/19 hurt, 16 died.
using UnityEngine;

namespace Example
{
	public static class IntroActors
	{
		// An attack: the wind-up frame tells its height, the hit lands at half the clip and ends with it.
		static AnimClip Attack(string name, int windUp, int strike, string height)
		{
			return new AnimClip(name, 0.5f, false, new[] { windUp, strike },
				new AnimEvent(0.25f, "isHitting" + height), new AnimEvent(0.5f, "notHitting" + height));
		}

		static AnimClip[] Attacks()
		{
			return new[] { Attack("AtkUp", 10, 11, "Up"), Attack("AtkMed", 33, 13, "Med"), Attack("AtkDwn", 15, 14, "Dwn") };
		}

		// Falls through the hurt frames; AfterFatality then lays the body down.
		static AnimClip Dying(string state)
		{
			return new AnimClip(state, 1f, false, new[] { 5, 6, 19 }, new AnimEvent(1f, "AfterFatality"));
		}

		// An actor at world x, facing right (1) or left (-1), idle by default.
		static CinematicNPC Actor(string name, GameObject parent, float x, float scale, string sheet, params AnimClip[] clips)
		{
			GameObject go = Scenes.Make(name, parent);
			go.transform.position = new Vector3(x, 0, 0);
			go.transform.localScale = new Vector3(scale, Mathf.Abs(scale), 1);
			go.AddComponent<SpriteRenderer>();
			Animator anim = go.AddComponent<Animator>();
			anim.spriteSheet = sheet;
			anim.AddClip(new AnimClip("idle anim", 1f, true, new[] { 0, 1 }));
			foreach (AnimClip clip in clips) anim.AddClip(clip);
			return go.AddComponent<CinematicNPC>();
		}

		static void Life(CinematicBase actor, int life, int power, float reach)
		{
			actor.lifeUp = actor.lifeMed = actor.lifeDwn = life;
			actor.lifeMaxUp = actor.lifeMaxMed = actor.lifeMaxDwn = life;
			actor.weaponsAttackPower = power;
			actor.distanceForValidAttack = reach;
		}

		// A soldier: the Shield, Weapon and armour children CinematicBase.Init looks up.
		static CinematicNPC Soldier(string name, float x, params AnimClip[] clips)
		{
			CinematicNPC npc = Actor(name, null, x, -1, "Character Base 1", clips);
			foreach (string part in new[] { "Shield", "Weapon", "Helmet", "Torso", "Legs" })
				Scenes.Make(part, npc.gameObject).AddComponent<SpriteRenderer>();
			return npc;
		}

		// The wife and child walk in from the left; the wife's back-off is measured from their parent (local x 5).
		public static void Build()
		{
			GameObject family = Scenes.Make("Family");
			family.transform.position = new Vector3(-12, 0, 0);
			Actor("Wife", family, -11, 1, "Character Woman 1", Dying("diefatalityup anim"));
			Actor("Child", family, -11.5f, 0.7f, "Character Base 1", Dying("diefatalitymed anim"));

			Life(Actor("Player", null, -19, 1, "Character Base 1", Attacks()), 2, 1, 3.5f);

			Soldier("NPC1", 12, new AnimClip("fatalityup anim", 1f, false, new[] { 10, 28, 11, 13 },
				new AnimEvent(0.5f, "FatalityUP"), new AnimEvent(1f, "AfterFatality")));

			// The one who fights the player: his pattern strikes high and middle and keeps his guard moving.
			CinematicNPC npc2 = Soldier("NPC2", 13.5f, Attacks());
			Life(npc2, 3, 1, 3.5f);
			npc2.AttackPattern = "1,2";
			npc2.DefensePattern = "2,1,3";
			npc2.waitTimeForAttack = 1.5f;
			npc2.waitTimeForDefend = 1f;
			npc2.gameObject.AddComponent<WeaponPosition>();

			// The thrower holds his spear pointing ahead (its up is the way it flies).
			CinematicNPC npc3 = Soldier("NPC3", 15, Attacks());
			npc3.transform.Find("Weapon").localEulerAngles = new Vector3(0, 0, 90);
		}
	}
}
