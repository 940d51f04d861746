/*
 * Runs the end-of-scene tally. When the "ShowSceneCompletedUI" notification arrives, it shows the
 * parent canvas and counts six values onto the screen one stage at a time: upper damage, upper
 * executions, then the middle row, then the lower row. Each stage turns on the next once its count
 * is done. Outside coliseum mode the counts come from GameManager.PlayerScore and can raise the
 * matching levels, writing the leftover counter back. In coliseum mode they come from the coliseum
 * hit and kill counters. After the last stage, coliseum mode settles class, rank and saved data
 * once, and a tap or keypad Enter posts "NextScene" and loads the following scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneCompletedUI : MonoBehaviour {

	Text UpperLabel;
	Text MiddleLabel;
	Text LowerLabel;

	Text UpperDamage;
	Text MiddleDamage;
	Text LowerDamage;

	Text UpperExec;
	Text MiddleExec;
	Text LowerExec;

	Image UpperDamageFill;
	Image MiddleDamageFill;
	Image LowerDamageFill;

	Image UpperDamageBG;
	Image MiddleDamageBG;
	Image LowerDamageBG;

	Image UpperExecFill;
	Image MiddleExecFill;
	Image LowerExecFill;

	Image UpperExecBG;
	Image MiddleExecBG;
	Image LowerExecBG;

	Text NewUpperDamage;
	Text NewMiddleDamage;
	Text NewLowerDamage;
	Text NewUpperExec;
	Text NewMiddleExec;
	Text NewLowerExec;
	Text TapToContinue;

	Text DamagePoints;
	Text KillPoints;

	/// <summary>
	/// Stage flags, switched on in a fixed chain by Update. Once on, each stays on and keeps its
	/// row visible; readyForNextLevel stops the counting and arms the input check.
	/// </summary>
	public bool showingDamageUp;
	public bool showingExecUp;
	public bool showingDamageMed;
	public bool showingExecMed;
	public bool showingDamageDwn;
	public bool showingExecDwn;
	public bool readyForNextLevel;

	/// <summary>
	/// Guards the coliseum class, rank and save step in Update so it runs once, even though
	/// readyForNextLevel stays true over many frames.
	/// </summary>
	public bool damagePointsRecolected;

	/// <summary>
	/// Values currently shown by the rolling counters. Each rises by about one hundredth of its
	/// target per frame and is set back to 0 after a level-up.
	/// </summary>
	int shownDamageUp, shownExecUp, shownDamageMed, shownExecMed, shownDamageDwn, shownExecDwn;

	// Use this for initialization
	void Start () {
		// Every reference is looked up by GameObject name, so the scene must hold objects with
		// exactly these names carrying a Text or Image component; otherwise GetComponent is called
		// on null and throws here.
		UpperLabel = GameObject.Find("UpperLabel").GetComponent<Text>();
		UpperDamage = GameObject.Find("UpperDamage").GetComponent<Text>();
		UpperExec = GameObject.Find("UpperExec").GetComponent<Text>();
		UpperDamageFill = GameObject.Find("UpperDamageFill").GetComponent<Image>();
		UpperDamageBG = GameObject.Find("UpperDamageBG").GetComponent<Image>();
		UpperExecFill = GameObject.Find("UpperExecFill").GetComponent<Image>();
		UpperExecBG = GameObject.Find("UpperExecBG").GetComponent<Image>();
		NewUpperDamage = GameObject.Find("NewUpperDamage").GetComponent<Text>();
		NewUpperExec = GameObject.Find("NewUpperExec").GetComponent<Text>();

		MiddleLabel = GameObject.Find("MiddleLabel").GetComponent<Text>();
		MiddleDamage = GameObject.Find("MiddleDamage").GetComponent<Text>();
		MiddleExec = GameObject.Find("MiddleExec").GetComponent<Text>();
		MiddleDamageFill = GameObject.Find("MiddleDamageFill").GetComponent<Image>();
		MiddleDamageBG = GameObject.Find("MiddleDamageBG").GetComponent<Image>();
		MiddleExecFill = GameObject.Find("MiddleExecFill").GetComponent<Image>();
		MiddleExecBG = GameObject.Find("MiddleExecBG").GetComponent<Image>();
		NewMiddleDamage = GameObject.Find("NewMiddleDamage").GetComponent<Text>();
		NewMiddleExec = GameObject.Find("NewMiddleExec").GetComponent<Text>();
	
		LowerLabel = GameObject.Find("LowerLabel").GetComponent<Text>();
		LowerDamage = GameObject.Find("LowerDamage").GetComponent<Text>();
		LowerExec = GameObject.Find("LowerExec").GetComponent<Text>();
		LowerDamageFill = GameObject.Find("LowerDamageFill").GetComponent<Image>();
		LowerDamageBG = GameObject.Find("LowerDamageBG").GetComponent<Image>();
		LowerExecFill = GameObject.Find("LowerExecFill").GetComponent<Image>();
		LowerExecBG = GameObject.Find("LowerExecBG").GetComponent<Image>();
		NewLowerDamage = GameObject.Find("NewLowerDamage").GetComponent<Text>();
		NewLowerExec = GameObject.Find("NewLowerExec").GetComponent<Text>();
	
		TapToContinue = GameObject.Find("TapToContinue").GetComponent<Text>();
		// The prompt stays hidden with its animation frozen until the last stage finishes, where
		// its speed is set back to 1.
		TapToContinue.GetComponent<Animator>().speed = 0;
		TapToContinue.enabled = readyForNextLevel = false;

		// The points labels are looked up only in coliseum mode, and the kill label not in the
		// MULTIPLAYER scene, so they stay null otherwise; the ready step checks KillPoints for
		// null before using it.
		if(GameManager.IsGameModeColiseum)
		{
			DamagePoints = GameObject.Find("DamagePoints").GetComponent<Text>();
			if (Application.loadedLevelName != "MULTIPLAYER") 
			{
				KillPoints = GameObject.Find("KillsPoints").GetComponent<Text>();
			}
		}
		// Registers for the notification named like the method below, which starts the count; that
		// method uses the references found above, so it must not run before this Start.
		GameManager.Notifications.AddListener(this, "ShowSceneCompletedUI");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// UPPER LABEL
		UpperLabel.enabled = UpperDamage.enabled = UpperDamageFill.enabled = UpperDamageBG.enabled = showingDamageUp;
		// MIDDLE LABEL
		MiddleLabel.enabled = MiddleDamage.enabled = MiddleDamageFill.enabled = MiddleDamageBG.enabled = showingDamageMed;
		// LOWER LABEL
		LowerLabel.enabled = LowerDamage.enabled = LowerDamageFill.enabled = LowerDamageBG.enabled = showingDamageDwn;

		// UPPER EXEC
		UpperExec.enabled = UpperExecFill.enabled = UpperExecBG.enabled = showingExecUp;
		// MIDDLE EXEC
		MiddleExec.enabled = MiddleExecFill.enabled = MiddleExecBG.enabled = showingExecMed;
		// LOWER EXEC
		LowerExec.enabled = LowerExecFill.enabled = LowerExecBG.enabled = showingExecDwn;

		// Continue Counting
		if (!readyForNextLevel) 
		{
			// Story branch: counts PlayerScore entries and grows fill bars toward the next level.
			// The else branch counts the coliseum counters with no bars or levels.
			if(!GameManager.IsGameModeColiseum)
			{
				// UPPER DAMAGE
				if(showingDamageUp)
				{
					// The step is the target divided by 100, rounded up, so a count takes about
					// 100 frames whatever its size. With a counter of 250 the step is 3, and the
					// label reads 3, 6, ..., 249 before 252 passes the target and the stage ends.
					shownDamageUp += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageUP"] * 0.01f);
					// The == 0 test is needed because a zero counter gives a step of 0, and shown
					// would then never exceed it, stalling the chain here. Once done, this check
					// keeps passing every frame and keeps the next flag on.
					if(shownDamageUp > GameManager.PlayerScore["CounterDamageUP"] || 
					   GameManager.PlayerScore["CounterDamageUP"] == 0) 
					{
						showingExecUp = true;
					}
					else 
					{
						// In this branch the ScoreUp sound plays only on frames when the label
						// changes.
						UpperDamage.text = shownDamageUp.ToString();
						if(!GameManager.SFXOFF)
						{
							AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
						}
						// The level threshold is LevelDamageUP * 100 + 75, so level 0 needs 75 and
						// level 2 needs 275; the bar grows by the per-frame step over that
						// threshold.
						if(!GameManager.IsGameModeColiseum) {UpperDamageFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageUP"] * 0.01f) / ((GameManager.PlayerScore["LevelDamageUP"] * 100)+75);}
						// At 0.99 or more the "new" label appears with the PowerUp sound, but the
						// level only rises when the stored counter really reaches the threshold.
						if(UpperDamageFill.fillAmount >= 0.99)
						{
							NewUpperDamage.enabled = true;
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
							}
							// A level-up keeps the remainder: a counter of 300 at level 2
							// (threshold 275) becomes 25 at level 3. The bar and shown count
							// restart from 0 so the new level counts from the start.
							if(GameManager.PlayerScore["CounterDamageUP"] >= (GameManager.PlayerScore["LevelDamageUP"]*100)+75)
							{
								GameManager.PlayerScore["CounterDamageUP"] -= (GameManager.PlayerScore["LevelDamageUP"]*100)+75;
								UpperDamageFill.fillAmount = 0;
								shownDamageUp = 0;
								GameManager.PlayerScore["LevelDamageUP"] ++;
							}
						}
					}
				}
				
				// UPPER EXEC
				if(showingExecUp)
				{
					// Execution levels stop at 3. The row then shows MAX with a full bar and hands
					// straight on to the middle damage stage without counting.
					if(GameManager.PlayerScore["LevelExecutionsUP"] == 3)
					{
						UpperExec.text = "MAX";
						UpperExecFill.fillAmount = 1;
						
						showingDamageMed = true;
					}
					else
					{
						// Same step and zero rules as damage, but one level costs
						// GameManager.ExcecutionsNeededForLevelUp executions rather than a
						// level-dependent threshold.
						shownExecUp += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsUP"] * 0.01f);
						if(shownExecUp > GameManager.PlayerScore["CounterExecutionsUP"] || 
						   GameManager.PlayerScore["CounterExecutionsUP"] == 0) 
						{
							showingDamageMed = true;
						}
						else 
						{
							UpperExec.text = shownExecUp.ToString();
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
							}
							if(!GameManager.IsGameModeColiseum) {UpperExecFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsUP"] * 0.01f) / GameManager.ExcecutionsNeededForLevelUp;}
							if(UpperExecFill.fillAmount >= 0.99)
							{
								NewUpperExec.enabled = true;
								if(!GameManager.SFXOFF)
								{
									AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
								}
								if(GameManager.PlayerScore["CounterExecutionsUP"] >= GameManager.ExcecutionsNeededForLevelUp)
								{
									// Subtracting rather than zeroing carries surplus executions
									// into the next level.
									GameManager.PlayerScore["CounterExecutionsUP"] -= GameManager.ExcecutionsNeededForLevelUp;
									UpperExecFill.fillAmount = 0;
									shownExecUp = 0;
									GameManager.PlayerScore["LevelExecutionsUP"] ++;
								}
							}
						}
					}
				}
				
				// MIDDLE DAMAGE
				if(showingDamageMed)
				{
					// The middle and lower rows repeat the upper logic with the MED and DWN keys;
					// only the flag each one sets next differs.
					shownDamageMed += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageMED"] * 0.01f);
					if(shownDamageMed > GameManager.PlayerScore["CounterDamageMED"] || 
					   GameManager.PlayerScore["CounterDamageMED"] == 0) 
					{
						showingExecMed = true;
					}
					else 
					{
						MiddleDamage.text = shownDamageMed.ToString();
						if(!GameManager.SFXOFF)
						{
							AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
						}
						if(!GameManager.IsGameModeColiseum) {MiddleDamageFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageMED"] * 0.01f) / ((GameManager.PlayerScore["LevelDamageMED"] * 100)+75);}
						if(MiddleDamageFill.fillAmount >= 0.99)
						{
							NewMiddleDamage.enabled = true;
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
							}
							if(GameManager.PlayerScore["CounterDamageMED"] >= (GameManager.PlayerScore["LevelDamageMED"]*100)+75)
							{
								GameManager.PlayerScore["CounterDamageMED"] -= (GameManager.PlayerScore["LevelDamageMED"]*100)+75;
								MiddleDamageFill.fillAmount = 0;
								shownDamageMed = 0;
								GameManager.PlayerScore["LevelDamageMED"] ++;
							}
						}
					}
				}
				
				// MIDDLE EXEC
				if(showingExecMed)
				{
					// Middle executions cap at level 3 too, and then start the lower damage stage.
					if(GameManager.PlayerScore["LevelExecutionsMED"] == 3)
					{
						MiddleExec.text = "MAX";
						MiddleExecFill.fillAmount = 1;
						
						showingDamageDwn = true;
					}
					else
					{
						shownExecMed += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsMED"] * 0.01f);
						if(shownExecMed > GameManager.PlayerScore["CounterExecutionsMED"] || 
						   GameManager.PlayerScore["CounterExecutionsMED"] == 0) 
						{
							showingDamageDwn = true;
						}
						else 
						{
							MiddleExec.text = shownExecMed.ToString();
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
							}
							if(!GameManager.IsGameModeColiseum) {MiddleExecFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsMED"] * 0.01f) / GameManager.ExcecutionsNeededForLevelUp;}
							if(MiddleExecFill.fillAmount >= 0.99)
							{
								NewMiddleExec.enabled = true;
								if(!GameManager.SFXOFF)
								{
									AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
								}
								if(GameManager.PlayerScore["CounterExecutionsMED"] >= GameManager.ExcecutionsNeededForLevelUp)
								{
									GameManager.PlayerScore["CounterExecutionsMED"] -= GameManager.ExcecutionsNeededForLevelUp;
									MiddleExecFill.fillAmount = 0;
									shownExecMed = 0;
									GameManager.PlayerScore["LevelExecutionsMED"] ++;
								}
							}
						}
					}
				}
				
				// LOWER DAMAGE
				if(showingDamageDwn)
				{
					shownDamageDwn += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageDWN"] * 0.01f);
					if(shownDamageDwn > GameManager.PlayerScore["CounterDamageDWN"] || 
					   GameManager.PlayerScore["CounterDamageDWN"] == 0) 
					{
						showingExecDwn = true;
					}
					else 
					{
						LowerDamage.text = shownDamageDwn.ToString();
						if(!GameManager.SFXOFF)
						{
							AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
						}
						if(!GameManager.IsGameModeColiseum) {LowerDamageFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterDamageDWN"] * 0.01f) / ((GameManager.PlayerScore["LevelDamageDWN"] * 100)+75);}
						if(LowerDamageFill.fillAmount >= 0.99)
						{
							NewLowerDamage.enabled = true;
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
							}
							if(GameManager.PlayerScore["CounterDamageDWN"] >= (GameManager.PlayerScore["LevelDamageDWN"]*100)+75)
							{
								GameManager.PlayerScore["CounterDamageDWN"] -= (GameManager.PlayerScore["LevelDamageDWN"]*100)+75;
								LowerDamageFill.fillAmount = 0;
								shownDamageDwn = 0;
								GameManager.PlayerScore["LevelDamageDWN"] ++;
							}
						}
					}
				}
				
				// LOWER EXEC
				if(showingExecDwn)
				{
					// Last stage: at the cap or when the count is done, it shows the tap prompt,
					// starts its animation and sets readyForNextLevel, which stops all counting
					// from the next frame on.
					if(GameManager.PlayerScore["LevelExecutionsDWN"] == 3)
					{
						LowerExec.text = "MAX";
						LowerExecFill.fillAmount = 1;
						
						TapToContinue.enabled = readyForNextLevel = true;
						TapToContinue.GetComponent<Animator>().speed = 1;
					}
					else
					{
						shownExecDwn += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsDWN"] * 0.01f);
						if(shownExecDwn > GameManager.PlayerScore["CounterExecutionsDWN"] || 
						   GameManager.PlayerScore["CounterExecutionsDWN"] == 0) 
						{
							TapToContinue.enabled = readyForNextLevel = true;
							TapToContinue.GetComponent<Animator>().speed = 1;
						}
						else 
						{
							LowerExec.text = shownExecDwn.ToString();
							if(!GameManager.SFXOFF)
							{
								AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
							}
							if(!GameManager.IsGameModeColiseum) {LowerExecFill.fillAmount += Mathf.CeilToInt(GameManager.PlayerScore["CounterExecutionsDWN"] * 0.01f) / GameManager.ExcecutionsNeededForLevelUp;}
							if(LowerExecFill.fillAmount >= 0.99)
							{
								NewLowerExec.enabled = true;
								if(!GameManager.SFXOFF)
								{
									AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
								}
								if(GameManager.PlayerScore["CounterExecutionsDWN"] >= GameManager.ExcecutionsNeededForLevelUp)
								{
									GameManager.PlayerScore["CounterExecutionsDWN"] -= GameManager.ExcecutionsNeededForLevelUp;
									LowerExecFill.fillAmount = 0;
									shownExecDwn = 0;
									GameManager.PlayerScore["LevelExecutionsDWN"] ++;
								}
							}
						}
					}
				}
			}
			else
			{
				// UPPER DAMAGE
				if(showingDamageUp)
				{
					// Coliseum counting uses the same step and zero rules on the hit counters.
					// Here the ScoreUp clip sits outside the else, so it plays every frame the
					// flag is on, also after the count is done, until readyForNextLevel stops the
					// counting.
					shownDamageUp += Mathf.CeilToInt(GameManager.ColiseumHitCounterUP * 0.01f);
					if(shownDamageUp > GameManager.ColiseumHitCounterUP || 
					   GameManager.ColiseumHitCounterUP == 0) 
					{
						showingExecUp = true;
					}
					else 
					{
						UpperDamage.text = shownDamageUp.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
				
				// UPPER EXEC
				if(showingExecUp)
				{
					// Kill counts fill the execution column here, with no level cap or bar.
					shownExecUp += Mathf.CeilToInt(GameManager.ColiseumKillsUP * 0.01f);
					if(shownExecUp > GameManager.ColiseumKillsUP || 
					   GameManager.ColiseumKillsUP == 0) 
					{
						showingDamageMed = true;
					}
					else 
					{
						UpperExec.text = shownExecUp.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
				
				// MIDDLE DAMAGE
				if(showingDamageMed)
				{
					shownDamageMed += Mathf.CeilToInt(GameManager.ColiseumHitCounterMED * 0.01f);
					if(shownDamageMed > GameManager.ColiseumHitCounterMED || 
					   GameManager.ColiseumHitCounterMED == 0) 
					{
						showingExecMed = true;
					}
					else 
					{
						MiddleDamage.text = shownDamageMed.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
				
				// MIDDLE EXEC
				if(showingExecMed)
				{
					shownExecMed += Mathf.CeilToInt(GameManager.ColiseumKillsMED * 0.01f);
					if(shownExecMed > GameManager.ColiseumKillsMED || 
					   GameManager.ColiseumKillsMED == 0) 
					{
						showingDamageDwn = true;
					}
					else 
					{
						MiddleExec.text = shownExecMed.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
				
				// LOWER DAMAGE
				if(showingDamageDwn)
				{
					shownDamageDwn += Mathf.CeilToInt(GameManager.ColiseumHitCounterDWN * 0.01f);
					if(shownDamageDwn > GameManager.ColiseumHitCounterDWN || 
					   GameManager.ColiseumHitCounterDWN == 0) 
					{
						showingExecDwn = true;
					}
					else 
					{
						LowerDamage.text = shownDamageDwn.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
				
				// LOWER EXEC
				if(showingExecDwn)
				{
					// Finishing the lower kill count ends the sequence the same way as in the
					// story branch.
					shownExecDwn += Mathf.CeilToInt(GameManager.ColiseumKillsDWN * 0.01f);
					if(shownExecDwn > GameManager.ColiseumKillsDWN || 
					   GameManager.ColiseumKillsDWN == 0) 
					{
						TapToContinue.enabled = readyForNextLevel = true;
						TapToContinue.GetComponent<Animator>().speed = 1;
					}
					else 
					{
						LowerExec.text = shownExecDwn.ToString();
					}
					if(!GameManager.SFXOFF)
					{
						AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/ScoreUp", typeof(AudioClip)), transform.position);
					}
				}
			}
		}

		//Show points UI
		if(readyForNextLevel)
		{
			// Runs in the first frame after counting ends, and only once, because
			// damagePointsRecolected is set straight away.
			if(GameManager.IsGameModeColiseum && !damagePointsRecolected)
			{
				damagePointsRecolected = true;
				// The class index is clamped at 14: class 3 shows the requirement at index 4, and
				// class 14 shows the one at index 14 again.
				DamagePoints.text = GameManager.DamagePoints + 
					"/" + GameManager.DamageNeededForNextClass[(GameManager.currentClass < 14) ? GameManager.currentClass + 1 : 14];
				// A class-up needs enough damage points and a class below 14. The label then shows
				// the new class plus one, so going from 3 to 4 reads "Level UP to 5".
				if(GameManager.DamagePoints >= GameManager.DamageNeededForNextClass[(GameManager.currentClass < 14) ? GameManager.currentClass + 1 : 14] &&
					GameManager.currentClass < 14)
				{
					GameManager.currentClass ++;
					GameObject.Find("Difficulty").GetComponent<Text>().text = "<color=#FF0000FF>Level UP to " + (GameManager.currentClass + 1).ToString() + "</color>";
					AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/PowerUp", typeof(AudioClip)), transform.position);
				}
				// Start finds no kill label in the MULTIPLAYER scene.
				if (KillPoints != null)
					KillPoints.text = "Kills " + GameManager.KillsPoints.ToString();
				//Rank Up
				if(GameManager.RankDifference > 0)
				{
					// A positive RankDifference is subtracted from PlayerRank, and the new rank is
					// passed on to PushNotificationsManager.
					GameObject.Find("ACTION").GetComponent<GUIText>().text = "<color=#FF0000FF>Rank UP by " + GameManager.RankDifference + "</color>";
					GameManager.PlayerRank -= GameManager.RankDifference;
					PushNotificationsManager.AddParseChannelRanking(GameManager.PlayerRank);
				}
				// The hit counters are cleared only after the save call; the kill counters are
				// left as they are here.
				GameDataManager.SaveColiseumData();
				GameManager.ColiseumHitCounterUP = 0;
				GameManager.ColiseumHitCounterMED = 0;
				GameManager.ColiseumHitCounterDWN = 0;
			}
			// A touch or a held keypad Enter both count; readyForNextLevel is cleared first so
			// this block does not fire again on the frames that follow.
			if(Input.touchCount > 0 || Input.GetKey(KeyCode.KeypadEnter))
			{
				readyForNextLevel = false;
				GameManager.Notifications.PostNotification(this, "NextScene");
				// Scene choice, first match wins. Non-demo story at chapter 16 goes to the story
				// ending, demo story at chapter 6 to the demo ending, other non-coliseum play to
				// the arms shop, and coliseum to its own shop.
				if(GameManager.GameDemand != GameManager.Difficulty.DEMO && 
				   GameManager.Chapter == 16 && 
				   GameManager.gamemode == GameManager.GameModeEnum.STORY)
				{
					Application.LoadLevel("ENDINGSTORYMODE");
				}
				else if(GameManager.GameDemand == GameManager.Difficulty.DEMO && 
				   GameManager.Chapter == 6 && 
				   GameManager.gamemode == GameManager.GameModeEnum.STORY)
				{
					Application.LoadLevel("ENDINGDEMOGAMEPLAY");
				}
				else if(!GameManager.IsGameModeColiseum)
				{
					Application.LoadLevel("ARMSANDARMORSHOP");
				}
				else
				{
					Application.LoadLevel("COLISEUMSHOP");
				}
			}
		}
	}
	
	void ShowSceneCompletedUI()
	{
		// Expects the parent to carry a Canvas; enabling it makes the panel visible.
		transform.parent.GetComponent<Canvas>().enabled = true;
		
		// The bars are zeroed because they keep their fill from earlier counting; the shown counts
		// and stage flags are not reset here.
		UpperDamageFill.fillAmount = LowerDamageFill.fillAmount = MiddleDamageFill.fillAmount = 
			UpperExecFill.fillAmount = LowerExecFill.fillAmount = MiddleExecFill.fillAmount = 0;
		
		// Turning on only the first stage lets Update walk the rest of the chain.
		showingDamageUp = true;
	}
}
