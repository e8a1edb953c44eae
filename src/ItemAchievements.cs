/*
 * Awards item-collection achievements by comparing the GameManager's running item totals with
 * fixed thresholds. Start finds both managers and caches whether each titled achievement is
 * already unlocked, so Start must run before any check method. The staple and hit-item checks add
 * one unit of progress the first time a threshold is met, then set a flag so each goal is reported
 * at most once per component life. The death checks keep no flag and test exact counts.
 */
using UnityEngine;
using CyteNo.Identity;

public class ItemAchievements : MonoBehaviour {

	private const string elapsedEnergyDrinks1Title = "Confidence booster";
	private const string elapsedEnergyDrinks15Title = "Caffeine addiction";
	private const string elapsedBombs12Title = "Explosive Personality";
	private const string elapsedSawDust300Title = "Saw dust for days";
	private const string elapsedCoins2Title = "Pocket change";
	private const string elapsedCoins7Title = "Millionaire";
	private const string elapsedStaples10Title = "I believe you have my stapler?";

	private GameManager _gameManager;
	/// <summary>
	/// One flag per titled achievement: true means it was already unlocked at Start or has been
	/// reported by this component since.
	/// </summary>
	private bool elapsedEnergyDrinks1;
	private bool elapsedEnergyDrinks15;
	private bool elapsedBombs12;
	private bool elapsedSawDust300;
	private bool elapsedCoins2;
	private bool elapsedCoins7;
	private bool elapsedStaples10;
	
	private AchievementController achievementController;
	
	void Start () {
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
		elapsedEnergyDrinks1 = achievementController.GetAchievementByName(elapsedEnergyDrinks1Title).Unlocked;
		elapsedEnergyDrinks15 = achievementController.GetAchievementByName(elapsedEnergyDrinks15Title).Unlocked;
		elapsedBombs12 = achievementController.GetAchievementByName(elapsedBombs12Title).Unlocked;
		elapsedSawDust300 = achievementController.GetAchievementByName(elapsedSawDust300Title).Unlocked;
		elapsedCoins2 = achievementController.GetAchievementByName(elapsedCoins2Title).Unlocked;
		elapsedCoins7 = achievementController.GetAchievementByName(elapsedCoins7Title).Unlocked;
		elapsedStaples10 = achievementController.GetAchievementByName(elapsedStaples10Title).Unlocked;
	}

	public void CheckAchievements () {
		if (_gameManager.TotalStaples >= 10 && !elapsedStaples10) {
			elapsedStaples10 = true;
			achievementController.AddProgressToAchievement(ItemAchievements.elapsedStaples10Title, 1);
		}
	}
	
	public void CheckHitItemAchievements () {
		// Energy Drink
		if(_gameManager.TotalEnergyDrinks >= 1 && !elapsedEnergyDrinks1) {
			elapsedEnergyDrinks1 = true;
			achievementController.AddProgressToAchievement(ItemAchievements.elapsedEnergyDrinks1Title, 1);
		} else if(_gameManager.TotalEnergyDrinks >= 15 && !elapsedEnergyDrinks15) {
			elapsedEnergyDrinks15 = true;
			achievementController.AddProgressToAchievement(ItemAchievements.elapsedEnergyDrinks15Title, 1);
		}

		// Bomb
		if (_gameManager.TotalBombs >= 12 && !elapsedBombs12) {
			elapsedBombs12 = true;
			achievementController.AddProgressToAchievement(ItemAchievements.elapsedBombs12Title, 1);
		}

		// Sawdust
		if(_gameManager.TotalSawDust >= 300 && !elapsedSawDust300) {
			elapsedSawDust300 = true;
			achievementController.AddProgressToAchievement(ItemAchievements.elapsedSawDust300Title, 1);
		}

		// Coins
		if (Application.loadedLevelName == "level2") {
			if(_gameManager.TotalCoins >= 2 && !elapsedCoins2) {
				elapsedCoins2 = true;
				achievementController.AddProgressToAchievement(ItemAchievements.elapsedCoins2Title, 1);
			}
		} else if(Application.loadedLevelName == "level4") {
			if(_gameManager.TotalCoins >= 7 && !elapsedCoins7) {
				elapsedCoins7 = true;
				achievementController.AddProgressToAchievement(ItemAchievements.elapsedCoins7Title, 1);
			}
		}
	}

	public void CheckDeathAchievements () {
		// The test is exact, so dying with 19 or 21 wood blocks adds nothing. With no flag, every
		// call made while the total is exactly 20 adds another unit.
		if (_gameManager.TotalWoodBlocks == 20) {
			achievementController.AddProgressToAchievement("Just right", 1);
		}

		if (_gameManager.TotalBombs == 6) {
			achievementController.AddProgressToAchievement ("Organized ordinance", 1);
		}
	}
}
