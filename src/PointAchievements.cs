/*
 * Awards score-based achievements from the termite's running TotalPoints and the GameManager's
 * item totals, checked after hits and at death. Start locates GameManager, the object named
 * "Termite1" and the AchievementController, then caches each titled achievement's unlocked state,
 * so it must run before either check method. Tiered goals set a flag when first met, so each is
 * reported once per component life. Each "only one item type" goal is switched off for good by its
 * hitNon flag as soon as any other item is counted.
 */
using UnityEngine;
using CyteNo.Identity;
using PlayerPrefs = UnityEngine.PlayerPrefs;

public class PointAchievements : MonoBehaviour {

	// Score based
	private const string elapsedPerfectWood2000Title = "Without skipping a beat";
	private const string elapsedPerfectWood20000Title = "Garbage disposal";
	private const string elapsedBasicNeg5000Title = "That much poison can't be good for you";
	private const string elapsedBasicNeg20000Title = "Either very impressive or really embarrasing";
	private const string elapsedBasic10000Title = "Getting better";
	private const string elapsedBasic50000Title = "Impressive, but don't let it go to your head";
	private const string elapsedNoBombs30000Title = "Pacifist";
	private const string elapsedNoBombs80000Title = "Survivalist";
	private const string elapsedOnlyWood1000Title = "Only wood blocks for me";
	private const string elapsedOnlyWood15000Title = "Minimalist";
	private const string elapsedOnlySawDust3000Title = "Nothing but saw dust";
	private const string elapsedOnlySawDust6000Title = "Saw dust with a side of saw dust";
	private const string elapsedOnlyCoins6000Title = "Gold rush";
	private const string elapsedOfficeBombsOnly1000Title = "Who let the bombs out?";
	private const string elapsedToyRoomBombsOnly3000Title = "All you need is bombs";
	private const string elapsedTreeEnergyDrinksOnly3000Title = "Liquid diet";
	private const string elapsedNightmare100000Title = "You call that a nightmare?";
	private const string elapsedNormal80000Title = "Simple but hard";
	private const string elapsedHard60000Title = "Points collector";
	private const string elapsedInsane40000Title = "Make it rain... points";
	private const string elapsedControls10000Title = "Jack of all trades";
	private const string elapsed10Poisons100000Title = "Hard fought run";

	private GameManager _gameManager;
	private Termite _termite;
	/// <summary>
	/// Each flag starts from the achievement's stored unlocked state and turns true once reported
	/// here; a true flag stops any further report.
	/// </summary>
	private bool elapsedPerfectWood2000;
	private bool elapsedPerfectWood20000;
	private bool elapsedBasicNeg5000;
	private bool elapsedBasicNeg20000;
	private bool elapsedBasic10000;
	private bool elapsedBasic50000;
	private bool elapsedNoBombs30000;
	private bool elapsedNoBombs80000;
	/// <summary>
	/// The hitNon flags start false and are only ever set to true, so once another item is seen the
	/// matching "only" goal stays off until this component is recreated.
	/// </summary>
	private bool hitNonWoodBlocks;
	private bool elapsedOnlyWood1000;
	private bool elapsedOnlyWood15000;
	private bool hitNonSawDust;
	private bool elapsedOnlySawDust3000;
	private bool elapsedOnlySawDust6000;
	private bool hitNonCoins;
	private bool elapsedOnlyCoins6000;
	private bool hitNonBombs;
	private bool elapsedOfficeBombsOnly1000;
	private bool elapsedToyRoomBombsOnly3000;
	private bool hitNonEnergyDrinks;
	private bool elapsedTreeEnergyDrinksOnly3000;
	private bool elapsedNightmare100000;
	private bool elapsedNormal80000;
	private bool elapsedHard60000;
	private bool elapsedInsane40000;
	private bool elapsedControls10000;
	private bool elapsed10Poisons100000;
	
	private AchievementController achievementController;
	
	void Start () {
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// Points are read only from the object named "Termite1".
		_termite = GameObject.Find("Termite1").GetComponent<Termite>();
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
		elapsedPerfectWood2000 = achievementController.GetAchievementByName(elapsedPerfectWood2000Title).Unlocked;
		elapsedPerfectWood20000 = achievementController.GetAchievementByName(elapsedPerfectWood20000Title).Unlocked;
		elapsedBasicNeg5000 = achievementController.GetAchievementByName(elapsedBasicNeg5000Title).Unlocked;
		elapsedBasicNeg20000 = achievementController.GetAchievementByName(elapsedBasicNeg20000Title).Unlocked;
		elapsedBasic10000 = achievementController.GetAchievementByName(elapsedBasic10000Title).Unlocked;
		elapsedBasic50000 = achievementController.GetAchievementByName(elapsedBasic50000Title).Unlocked;
		elapsedNoBombs30000 = achievementController.GetAchievementByName(elapsedNoBombs30000Title).Unlocked;
		elapsedNoBombs80000 = achievementController.GetAchievementByName(elapsedNoBombs80000Title).Unlocked;
		elapsedOnlyWood1000 = achievementController.GetAchievementByName(elapsedOnlyWood1000Title).Unlocked;
		elapsedOnlyWood15000 = achievementController.GetAchievementByName(elapsedOnlyWood15000Title).Unlocked;
		elapsedOnlySawDust3000 = achievementController.GetAchievementByName(elapsedOnlySawDust3000Title).Unlocked;
		elapsedOnlySawDust6000 = achievementController.GetAchievementByName(elapsedOnlySawDust6000Title).Unlocked;
		elapsedOnlyCoins6000 = achievementController.GetAchievementByName(elapsedOnlyCoins6000Title).Unlocked;
		elapsedOfficeBombsOnly1000 = achievementController.GetAchievementByName(elapsedOfficeBombsOnly1000Title).Unlocked;
		elapsedToyRoomBombsOnly3000 = achievementController.GetAchievementByName(elapsedToyRoomBombsOnly3000Title).Unlocked;
		elapsedTreeEnergyDrinksOnly3000 = achievementController.GetAchievementByName(elapsedTreeEnergyDrinksOnly3000Title).Unlocked;
		elapsedNightmare100000 = achievementController.GetAchievementByName(elapsedNightmare100000Title).Unlocked;
		elapsedNormal80000 = achievementController.GetAchievementByName(elapsedNormal80000Title).Unlocked;
		elapsedHard60000 = achievementController.GetAchievementByName(elapsedHard60000Title).Unlocked;
		elapsedInsane40000 = achievementController.GetAchievementByName(elapsedInsane40000Title).Unlocked;
		elapsedControls10000 = achievementController.GetAchievementByName(elapsedControls10000Title).Unlocked;
		elapsed10Poisons100000 = achievementController.GetAchievementByName(elapsed10Poisons100000Title).Unlocked;
	}

	public void CheckDeathAchievements () {
		// If player dies at 25,000 or more, progress is added; otherwise it is reset
		if(!achievementController.GetAchievementByName("No room for error").Unlocked) {
			if(_termite.TotalPoints >= 25000) {
				achievementController.AddProgressToAchievement("No room for error", 1);
			} else {
				achievementController.GetAchievementByName("No room for error").SetProgress(0);
			}
		}
		// If player dies exactly at 50,000 points, achievement completed
		if(_termite.TotalPoints == 50000) {
			achievementController.SetProgressToAchievement("Good timing", 1);
		}
	}
	
	/// <summary>
	/// Every group below is evaluated on each call. The groups keep separate flags, so their order
	/// does not change which goals are reported.
	/// </summary>
	public void CheckHitItemAchievements () {
		// Get points
		if(_termite.TotalPoints >= 10000 && !elapsedBasic10000) {
			elapsedBasic10000 = true;
			achievementController.SetProgressToAchievement(PointAchievements.elapsedBasic10000Title, 1);
		} else if(_termite.TotalPoints >= 50000 && !elapsedBasic50000) {
			elapsedBasic50000 = true;
			achievementController.SetProgressToAchievement(PointAchievements.elapsedBasic50000Title, 1);
		}
		
		// Lose points
		if(_termite.TotalPoints <= -5000 && !elapsedBasicNeg5000) {
			elapsedBasicNeg5000 = true;
			achievementController.SetProgressToAchievement(PointAchievements.elapsedBasicNeg5000Title, 1);
		} else if(_termite.TotalPoints <= -20000 && !elapsedBasicNeg20000) {
			elapsedBasicNeg20000 = true;
			achievementController.SetProgressToAchievement(PointAchievements.elapsedBasicNeg20000Title, 1);
		}
		
		// No missed wood block
		if(!_gameManager.MissedWoodBlock) {
			if(_termite.TotalPoints >= 2000 && !elapsedPerfectWood2000) {
				elapsedPerfectWood2000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedPerfectWood2000Title, 1);
			} else if( _termite.TotalPoints >= 20000 && !elapsedPerfectWood20000) {
				elapsedPerfectWood20000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedPerfectWood20000Title, 1);
			}
		}

		// No bombs
		if(_gameManager.TotalBombs == 0 && Application.loadedLevelName != "level1") {
			if(_termite.TotalPoints >= 30000 && !elapsedNoBombs30000) {
				elapsedNoBombs30000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedNoBombs30000Title, 1);
			} else if( _termite.TotalPoints >= 80000 && !elapsedNoBombs80000) {
				elapsedNoBombs80000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedNoBombs80000Title, 1);
			}
		}
		
		// Only wood blocks
		if(!hitNonWoodBlocks) {
			// Sums every counted item type except wood blocks, and any nonzero sum sets the latch.
			// For example, a single coin gives 1 and turns off both "only wood" goals.
			int totalNonWoodBlocks = _gameManager.TotalEnergyDrinks + _gameManager.TotalBombs + _gameManager.TotalCoins + _gameManager.TotalSawDust + _gameManager.TotalPoison;
			if(totalNonWoodBlocks == 0) {
				if(_termite.TotalPoints >= 1000 && !elapsedOnlyWood1000) {
					elapsedOnlyWood1000 = true;
					achievementController.SetProgressToAchievement(PointAchievements.elapsedOnlyWood1000Title, 1);
				} else if(_termite.TotalPoints >= 15000 && !elapsedOnlyWood15000) {
					elapsedOnlyWood15000 = true;
					achievementController.SetProgressToAchievement(PointAchievements.elapsedOnlyWood15000Title, 1);
				}
			} else {
				hitNonWoodBlocks = true;
			}
		}
		
		// Only saw dust
		if(!hitNonSawDust) {
			// Same pattern with saw dust as the allowed item, using thresholds of 3,000 and 6,000.
			int totalNonSawDust = _gameManager.TotalEnergyDrinks + _gameManager.TotalBombs + _gameManager.TotalCoins + _gameManager.TotalWoodBlocks + _gameManager.TotalPoison;
			if(totalNonSawDust == 0) {
				if(_termite.TotalPoints >= 3000 && !elapsedOnlySawDust3000) {
					elapsedOnlySawDust3000 = true;
					achievementController.SetProgressToAchievement(PointAchievements.elapsedOnlySawDust3000Title, 1);
				} else if(_termite.TotalPoints >= 6000 && !elapsedOnlySawDust6000) {
					elapsedOnlySawDust6000 = true;
					achievementController.SetProgressToAchievement(PointAchievements.elapsedOnlySawDust6000Title, 1);
				}
			} else {
				hitNonSawDust = true;
			}
		}
		
		// Only coins
		if(!hitNonCoins) {
			// Coins-only has a single tier, at 6,000 points.
			int totalNonCoins = _gameManager.TotalEnergyDrinks + _gameManager.TotalBombs + _gameManager.TotalSawDust + _gameManager.TotalWoodBlocks + _gameManager.TotalPoison;
			if(totalNonCoins == 0) {
				if(_termite.TotalPoints >= 6000 && !elapsedOnlyCoins6000) {
					elapsedOnlyCoins6000 = true;
					achievementController.SetProgressToAchievement(PointAchievements.elapsedOnlyCoins6000Title, 1);
				}
			} else {
				hitNonCoins = true;
			}
		}
		
		// Only bombs
		if(!hitNonBombs) {
			int totalNonBombs = _gameManager.TotalEnergyDrinks + _gameManager.TotalCoins + _gameManager.TotalSawDust + _gameManager.TotalWoodBlocks + _gameManager.TotalPoison;
			if(totalNonBombs == 0) {
				// Bombs-only goals are tied to scenes: 1,000 points in "level2" and 3,000 in
				// "level3". In other scenes, a bombs-only run still keeps its latch clear but
				// reports nothing.
				if(Application.loadedLevelName == "level2") {
					if(_termite.TotalPoints >= 1000 && !elapsedOfficeBombsOnly1000) {
						elapsedOfficeBombsOnly1000 = true;
						achievementController.SetProgressToAchievement(PointAchievements.elapsedOfficeBombsOnly1000Title, 1);
					}
				} else if(Application.loadedLevelName == "level3") {
					if(_termite.TotalPoints >= 3000 && !elapsedToyRoomBombsOnly3000) {
						elapsedToyRoomBombsOnly3000 = true;
						achievementController.SetProgressToAchievement(PointAchievements.elapsedToyRoomBombsOnly3000Title, 1);
					}
				}
			} else {
				hitNonBombs = true;
			}
		}
		
		// Only energy drinks
		if(!hitNonEnergyDrinks) {
			int totalNonEnergyDrinks = _gameManager.TotalBombs + _gameManager.TotalCoins + _gameManager.TotalSawDust + _gameManager.TotalWoodBlocks + _gameManager.TotalPoison;
			if(totalNonEnergyDrinks == 0) {
				// Energy-drinks-only is checked only in "level1", at 3,000 points.
				if(Application.loadedLevelName == "level1") {
					if(_termite.TotalPoints >= 3000 && !elapsedTreeEnergyDrinksOnly3000) {
						elapsedTreeEnergyDrinksOnly3000 = true;
						achievementController.SetProgressToAchievement(PointAchievements.elapsedTreeEnergyDrinksOnly3000Title, 1);
					}
				}
			} else {
				hitNonEnergyDrinks = true;
			}
		}
		
		// Nightmare level
		if(Application.loadedLevelName == "level5") {
			if(_termite.TotalPoints >= 100000 && !elapsedNightmare100000) {
				elapsedNightmare100000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedNightmare100000Title, 1);
			}
		}
		
		// Touch and tilt controls achievement
		if (_gameManager.isMobileDevice) {
			if(_termite.TotalPoints >= 10000 && !elapsedControls10000) {
				elapsedControls10000 = true;
				if(_gameManager.controlScheme == "Touch Controls" && PlayerPrefs.GetInt("Touch Controls Points Achievement", 0) == 0) {
					PlayerPrefs.SetInt("Touch Controls Points Achievement", 1);
					achievementController.AddProgressToAchievement(PointAchievements.elapsedControls10000Title, 1);
				} else if(_gameManager.controlScheme == "Tilt Controls" && PlayerPrefs.GetInt("Tilt Controls Points Achievement", 0) == 0) {
					PlayerPrefs.SetInt("Tilt Controls Points Achievement", 1);
					achievementController.AddProgressToAchievement(PointAchievements.elapsedControls10000Title, 1);
				}
			}
		}
		
		// Thresholds fall as difficulty rises: Normal 80,000, Hard 60,000 and Insane 40,000. An
		// unset or other difficulty checks none of them.
		if (PlayerPrefs.GetString("Difficulty") == "Normal") {
			if(_termite.TotalPoints >= 80000 && !elapsedNormal80000) {
				elapsedNormal80000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedNormal80000Title, 1);
			}
		} else if(PlayerPrefs.GetString("Difficulty") == "Hard") {
			if(_termite.TotalPoints >= 60000 && !elapsedHard60000) {
				elapsedHard60000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedHard60000Title, 1);
			}
		} else if(PlayerPrefs.GetString("Difficulty") == "Insane") {
			if(_termite.TotalPoints >= 40000 && !elapsedInsane40000) {
				elapsedInsane40000 = true;
				achievementController.SetProgressToAchievement(PointAchievements.elapsedInsane40000Title, 1);
			}
		}
		
		// Needs both 100,000 points and at least 10 poison items, checked on every hit until the
		// flag is set.
		if(_termite.TotalPoints >= 100000 && _gameManager.TotalPoison >= 10 && !elapsed10Poisons100000) {
			elapsed10Poisons100000 = true;
			achievementController.SetProgressToAchievement(PointAchievements.elapsed10Poisons100000Title, 1);
		}
	}
}
