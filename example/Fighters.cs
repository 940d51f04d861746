// The fighters: one builder makes the Player and every enemy prefab (body, children, colliders, animator clips),
// and a table gives each enemy prefab its values. The fight's other prefabs (sparks, status texts, blood, coins)
// are registered here too.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Fighters
	{
		// The height fighters stand at (Game places each enemy there).
		public const float Ground = 2.363755f;

		// Sprite frames of the three attacks (wind-up first, whose number WeaponPosition reports as the action).
		static readonly int[][] HumanAttacks = { new[] { 10, 28, 11 }, new[] { 33, 12, 13 }, new[] { 15, 29, 14 } };
		static readonly int[][] BeastAttacks = { new[] { 9, 11, 11 }, new[] { 21, 22, 23 }, new[] { 10, 12, 12 } };
		static readonly string[] Zones = { "Up", "Med", "Dwn" };

		// One enemy prefab's values.
		class Foe
		{
			public string name, folder, attack, defense, skin;
			public GameManager.EnemyAI ai;
			public bool fatality, fake;
			public float scale;
			public Foe(string name, string folder, GameManager.EnemyAI ai, string attack, string defense, bool fatality = true, bool fake = false, string skin = "Base 1", float scale = 1)
			{
				this.name = name; this.folder = folder; this.ai = ai; this.attack = attack; this.defense = defense;
				this.fatality = fatality; this.fake = fake; this.skin = skin; this.scale = scale;
			}
		}

		static readonly Foe[] Foes =
		{
			new Foe("ATKDEF", "Enemies", GameManager.EnemyAI.ATKDEF, "1,2,3", "-1"),
			new Foe("MOVE_BACK_FWD", "Enemies", GameManager.EnemyAI.MOVE_BACK_AND_FOWARD, "2,1,3", "-1"),
			new Foe("RUN_AND_ATTK", "Enemies", GameManager.EnemyAI.RUN_AND_ATTACK, "-1", "0", false),
			new Foe("LANCER", "Enemies", GameManager.EnemyAI.WEAPON_THROWER, "1,2,3", "-1"),
			new Foe("LONGLANCER", "Enemies", GameManager.EnemyAI.LONG_LANCER, "2,2,1,3", "-1"),
			new Foe("LANCERUNNER", "Enemies", GameManager.EnemyAI.LANCERUNNER, "-1", "0", false),
			new Foe("NETFIGHTER", "Enemies", GameManager.EnemyAI.NETFIGHTER, "1,2,3", "1,2,2,3"),
			new Foe("GIANT", "Enemies", GameManager.EnemyAI.GIANT, "3,1,2", "-1", true, false, "Base 1", 1.5f),
			new Foe("PERSECUTOR", "Enemies", GameManager.EnemyAI.PERSECUTOR, "-1", "-1"),
			new Foe("NOSHIELD", "Enemies", GameManager.EnemyAI.NOSHIELD, "1,2,3", "0"),
			new Foe("BERSERKER", "Enemies", GameManager.EnemyAI.BERSERKER, "1,2,3", "-1"),
			new Foe("EVADER", "Enemies", GameManager.EnemyAI.EVADER, "-1", "-1", true, true),
			new Foe("MIDSHIELDED", "Enemies", GameManager.EnemyAI.MIDSHIELDED, "1,3,2", "2"),
			new Foe("LONGSHIELD", "Enemies", GameManager.EnemyAI.LONGSHIELDED, "2,1,3", "2"),
			new Foe("BOSSDOCTORE", "EnemiesBosses", GameManager.EnemyAI.ATKDEF, "1,2,3,1,3", "-1", true, false, "Black 1"),
			new Foe("BOSSNETFIGHTER", "EnemiesBosses", GameManager.EnemyAI.NETFIGHTER, "2,1,3", "1,2,3", true, false, "White 1"),
			new Foe("BOSSBERSERKER", "EnemiesBosses", GameManager.EnemyAI.BERSERKER, "1,2,3", "-1", true, false, "Black 2"),
			new Foe("BOSSLANCER", "EnemiesBosses", GameManager.EnemyAI.LONG_LANCER, "2,1,3", "-1", true, false, "White 3"),
			new Foe("BOSSATKDEF", "EnemiesBosses", GameManager.EnemyAI.ATKDEF, "-1", "-1", true, true, "Black 5"),
			new Foe("LIONBEAST", "EnemiesBeasts", GameManager.EnemyAI.LIONBEAST, "-1", "-1", false, false, "Lion"),
		};

		// The scene's "Player": PlayerBase, body, collider, clips and the children the scripts look up.
		public static GameObject Player()
		{
			GameObject player = new GameObject("Player");
			player.tag = "Player";
			player.transform.position = new Vector3(GameManager.LeftMargin, Ground, 0);
			PlayerBase p = player.AddComponent<PlayerBase>();
			p._useDefenseHelper = true;
			p.distanceForValidAttack = 3.5f;
			Body(player, "Character Base 1", HumanAttacks);
			return player;
		}

		// An enemy prefab: a root named after the line-up entry with the child "Enemy" that fights.
		public static GameObject Enemy(string name)
		{
			Foe foe = System.Array.Find(Foes, f => f.name == name);
			GameObject root = new GameObject(name);
			root.transform.localScale = new Vector3(-foe.scale, foe.scale, 1);
			GameObject enemy = Scenes.Make("Enemy", root);
			EnemyBase e = enemy.AddComponent<EnemyBase>();
			e._enemyIA = foe.ai;
			e._attackPattern = foe.attack;
			e._defensePattern = foe.defense;
			e._canRecieveFatality = foe.fatality;
			e._includeFakeInRandom = foe.fake;
			e._attackSpeed = e._moveSpeed = 1f;
			e._waitTimeForAtk = foe.ai == GameManager.EnemyAI.RUN_AND_ATTACK || foe.ai == GameManager.EnemyAI.LANCERUNNER ? 0.3f : 2f;
			e._waitTimeForDef = 1.5f;
			e.distanceForValidAttack = 3.5f;
			bool beast = foe.ai == GameManager.EnemyAI.LIONBEAST;
			Body(enemy, beast ? "Lion" : "Character Base 1", beast ? BeastAttacks : HumanAttacks);
			enemy.AddComponent<ReSkinAnimation>().spriteSheet = Resources.LoadAll<Sprite>("Skins/" + foe.skin)[0];
			if (foe.ai == GameManager.EnemyAI.NETFIGHTER)
			{
				GameObject net = enemy.transform.Find("Shield").gameObject;
				net.AddComponent<Rigidbody2D>().isKinematic = true;
				net.AddComponent<BoxCollider2D>();
				net.AddComponent<fishingNet>();
			}
			return root;
		}

		// What every fighter's body has: sprite, animator with its clips, the *Position scripts, a kinematic body with
		// a trigger collider (so that coins and dropped gear pass it), and the children.
		static void Body(GameObject go, string sheet, int[][] attacks)
		{
			go.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>(sheet)[0];
			AddClips(go.AddComponent<Animator>(), sheet, attacks);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 2);
			box.isTrigger = true;
			GameObject texts = Scenes.Make("LifeTexts", go);
			foreach (string zone in Zones)
			{
				Scenes.Label("Life" + zone + "Text", texts).AddComponent<Outline>();
			}
			if (attacks == BeastAttacks)
			{
				go.AddComponent<BeastWeaponPosition>();
				return;
			}
			go.AddComponent<WeaponPosition>();
			go.AddComponent<HelmetPosition>();
			go.AddComponent<TorsoPosition>();
			go.AddComponent<LegsPosition>();
			Part(go, "Shield", "Shields/playerShields").AddComponent<Shield>();
			Part(go, "Weapon", "Weapons/playerSwords");
			Armour(go);
			Part(go, "DefenseHelper", sheet).GetComponent<SpriteRenderer>().enabled = false;
			GameObject clone = Part(go, "Clone", sheet);
			clone.SetActive(false);
			clone.AddComponent<OnCloneActivation>();
			Armour(clone);
		}

		static void Armour(GameObject go)
		{
			Part(go, "Helmet", "Armor/Helmets/helmet1");
			Part(go, "Torso", "Armor/Torsos/torso1");
			Part(go, "Legs", "Armor/Legs/legs1");
		}

		static GameObject Part(GameObject parent, string name, string sheet)
		{
			GameObject part = Scenes.Make(name, parent);
			part.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>(sheet)[0];
			return part;
		}

		// The clips the fight plays, by the names the scripts set (bools) and play (states): attacks land through
		// isHitting* and end through notHitting*; deaths and executions end through AfterFatality, and are final
		// (no bool leads out of a death).
		public static void AddClips(Animator a, string sheet, int[][] attacks)
		{
			a.spriteSheet = sheet;
			a.AddClip(new AnimClip("idle anim", 1f, true, new[] { 0, 1 }));
			for (int i = 0; i < 3; i++)
			{
				string zone = Zones[i], upper = zone.ToUpper();
				a.AddClip(new AnimClip("Atk" + zone, 0.6f, false, attacks[i], new AnimEvent(0.45f, "isHitting" + zone), new AnimEvent(0.6f, "notHitting" + zone)));
				int[] feint = { attacks[i][0], 0 };
				a.AddClip(new AnimClip("Fake" + zone, 0.5f, false, feint));
				a.AddClip(new AnimClip("fake" + zone.ToLower() + " anim", 0.5f, false, feint));
				int[] execution = { attacks[i][0], attacks[i][1], attacks[i][2], attacks[i][2], 0 };
				foreach (string variant in new[] { "", "2" })
					a.AddClip(new AnimClip("fatality" + zone.ToLower() + variant + " anim", 1.2f, false, execution, new AnimEvent(0.5f, "Fatality" + upper), new AnimEvent(1.2f, "AfterFatality")));
				a.AddClip(new AnimClip("diefatality" + zone.ToLower() + " anim", 1.2f, false, new[] { 5, 19, 16 }, new AnimEvent(1.2f, "AfterFatality")) { final = true });
			}
			a.AddClip(new AnimClip("Hurt1", 0.3f, false, new[] { 5 }));
			a.AddClip(new AnimClip("Hurt2", 0.3f, false, new[] { 6 }));
			a.AddClip(new AnimClip("Death1", 1.2f, false, new[] { 5, 19, 16 }, new AnimEvent(1.2f, "AfterFatality")) { final = true });
			a.AddClip(new AnimClip("Death2", 1.2f, false, new[] { 5, 19, 16 }) { final = true });
			a.AddClip(new AnimClip("victory anim", 2f, false, new[] { 28, 0, 28, 0 }, new AnimEvent(2f, "VictoryAnimationEnded")));
		}

		// Prefabs: every enemy of the line-ups, and the fight's effects, status texts and coins.
		public static void Register()
		{
			foreach (Foe foe in Foes)
			{
				string name = foe.name;
				Resources.RegisterPrefab(foe.folder + "/" + name, () => Enemy(name));
			}
			Resources.RegisterPrefab("Sparks/Sparks", Sparks);
			Resources.RegisterPrefab("BloodSplat/BloodSplat", () => new GameObject("BloodSplat"));
			Resources.RegisterPrefab("BloodSplat/BloodSplatHits", () => new GameObject("BloodSplatHits"));
			Resources.RegisterPrefab("UI/DamagePlayer", () => Status("DamagePlayer"));
			Resources.RegisterPrefab("UI/DamageEnemy", () => Status("DamageEnemy"));
			foreach (string coin in new[] { "CoinGold", "CoinSilver", "CoinBronze", "CoinCopper" })
			{
				string name = coin;
				Resources.RegisterPrefab("Coins/" + name, () => Coin(name));
			}
		}

		// The scripts emit the sparks' particles; the blood is only placed and destroyed.
		static GameObject Sparks()
		{
			GameObject go = new GameObject("Sparks");
			go.AddComponent<ParticleSystem>();
			return go;
		}

		// A status text ("-2", "Block", "Miss") that WarriorBase.ShowStatus writes into its child TextInfo.
		static GameObject Status(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<DamageText>().textInfo = Scenes.Label("TextInfo", go).GetComponent<Text>();
			return go;
		}

		// A coin drops where the enemy falls, lands on the platform and flies to the CoinMagnet.
		static GameObject Coin(string name)
		{
			GameObject go = new GameObject(name);
			go.transform.position = new Vector3(2, 3, 0);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<CircleCollider2D>().radius = 0.2f;
			go.AddComponent<CoinMagnet>();
			return go;
		}
	}

	public static partial class Prefabs
	{
		static partial void RegisterFighters()
		{
			Fighters.Register();
		}
	}
}
