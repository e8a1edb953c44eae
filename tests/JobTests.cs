/*
 * Plays each job through the real scenes on top of GameTest's fresh device: a test loads a scene
 * with Load or Play, drives it with Engine.Frame and Run, clicks buttons by name and reads the
 * outcome from GameObject.Find, PlayerPrefs and the lines Engine.TakeReport gives since its
 * previous call. Tests that need sign-in or the board call StartServer before SignIn; the rest run
 * against an address with no listener, so online features give their offline answers. Plain
 * PlayerPrefs is the engine's, while CyteNo.Identity.PlayerPrefs is named in full wherever a test
 * checks the records the game keeps through that class.
 */
using System.Linq;
using CyteNo.Identity;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = UnityEngine.PlayerPrefs;

/// <summary>One test for each job of shared/JOBS.md, played through the example's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_Splash_leads_to_the_main_menu_after_two_seconds_with_its_track()
    {
        Load("splash");
        // 1.5 s is short of two seconds and 1.5 + 0.6 = 2.1 s is past them, so the two checks pin
        // the change of scene between them.
        Run(1.5f);
        Assert.Equal("splash", Engine.Scene);
        Run(0.6f);
        Assert.Equal("mainMenu", Engine.Scene);
        Assert.Contains("music mainMenu at volume 1", Engine.TakeReport());
    }

    [Fact]
    public void Job02_Main_menu_buttons_open_their_screens_and_mobile_starts_set_the_scheme()
    {
        Load("mainMenu");
        // GameTest sets a desktop platform, so the touch start stays hidden while StartButton is
        // shown.
        Assert.False(Active("StartTouchButton"));
        Click("StartButton");
        Assert.Equal("levelSelection", Engine.Scene);
        Assert.Equal("game", PlayerPrefs.GetString("LevelSelectionType"));
        Load("mainMenu");
        Click("LeaderboardButton");
        Assert.Equal("leaderboard", PlayerPrefs.GetString("LevelSelectionType"));
        foreach (var (button, scene) in new[] { ("AchievementsButton", "achievements"), ("CreditsButton", "credits") })
        {
            Load("mainMenu");
            Click(button);
            Assert.Equal(scene, Engine.Scene);
        }
        Load("mainMenu");
        Click("OptionsButton");
        // Options opens as a canvas inside the menu scene rather than as a scene of its own.
        Assert.True(Active("Options Canvas"));

        // On Android the desktop StartButton is hidden, and the tilt start saves the control
        // scheme before going on to level selection.
        Engine.Platform = RuntimePlatform.Android;
        Load("mainMenu");
        Assert.False(Active("StartButton"));
        Click("StartTiltButton");
        Assert.Equal("Tilt Controls", PlayerPrefs.GetString("Control Scheme"));
        Assert.Equal("levelSelection", Engine.Scene);
    }

    [Fact]
    public void Job03_Options_save_and_apply_at_once_and_return_to_the_pause_menu()
    {
        Load("mainMenu");
        Click("OptionsButton");
        // The control scheme can be changed only from a level's pause menu, as later in this test.
        Assert.False(Active("Control Scheme Button"));
        // The slider calls onValueChanged from its setter, so setting value alone must save and
        // apply the setting with no click; it also clamps to the slider's range, so the scene's
        // sensitivity slider must reach 9 for the check after Play.
        Program.FindActive<Slider>("Music Volume Slider").value = 0.3f;
        Program.FindActive<Slider>("Control Sensitivity Slider").value = 9f;
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music Volume"));
        Assert.Equal(0.3f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);
        Click("Restore Purchases Button");
        Assert.Contains("store: nothing to restore", Engine.TakeReport());
        Assert.False(CyteNo.Identity.PlayerPrefs.HasKey("unlock_level_2"));

        // Play marks the tutorial done, so the level runs at once and reads the sensitivity saved
        // in the menu.
        var game = Play("level1");
        Assert.Equal(9f, game.controlSensitivity);
        Engine.PressKey("p");
        Engine.Frame();
        Click("Options Button");
        Assert.Equal("Touch Controls", TextOf("Control Scheme Button/Text"));
        Click("Control Scheme Button");
        Assert.Equal("Tilt Controls", game.controlScheme);
        Program.FindActive<Slider>("Sound Effects Volume Slider").value = 0.5f;
        Assert.Equal(0.5f, GameObject.Find("Sound Effects Audio Source").GetComponent<AudioSource>().volume);
        // Options opened from the pause menu closes back to it, not to the main menu.
        Click("Close Options Button");
        Assert.True(Active("Pause Canvas"));
        Assert.False(Active("Options Canvas"));
    }

    [Fact]
    public void Job04_Sign_in_creates_a_player_and_welcomes_it_or_says_offline()
    {
        Load("mainMenu");
        // Nothing listens at GameTest's address, so after a second the flash panel reports the
        // failed connection.
        Run(1);
        Assert.Contains("We can't connect", TextOf("Flash Panel/Message"));

        // Starts the game again on the same prefs file; showLogin is set back by reflection as
        // GameTest's constructor does, since it is the game's once-per-run state.
        Engine.Reset();
        Engine.PrefsPath = prefsFile;
        typeof(AuthenticationController).GetField("showLogin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        StartServer();
        var player = SignIn();
        // One more frame after the player is known lets the welcome reach the flash panel.
        Engine.Frame();
        Assert.Equal("Welcome, " + player.DisplayName + "!\n(You can change your name in the settings)", TextOf("Flash Panel/Message"));
        Assert.Contains(" ", player.DisplayName);
    }

    [Fact]
    public void Job05_Display_name_form_shows_draws_and_saves_the_name()
    {
        StartServer();
        var player = SignIn();
        Click("OptionsButton");
        var input = Program.FindActive<InputField>("Display Name Input");
        Assert.Equal(player.DisplayName, input.text);
        // The form opens filled with the current name, and the random button must draw a different
        // one.
        Click("Random Name Button");
        Assert.NotEqual(player.DisplayName, input.text);
        input.text = "Tunnel Queen";
        Click("Save Name Button");
        // A new repository signs in again, so the name must have been saved and not only shown.
        Assert.Equal("Tunnel Queen", new ApiPlayerRepository().Login().DisplayName);
    }

    [Fact]
    public void Job06_Level_selection_goes_through_info_once_and_unlocks_by_achievements()
    {
        Load("levelSelection");
        Click("Normal Button");
        Assert.True(Active("Level Canvas"));
        // With no achievements yet level 2 needs 3; after the three commits below level 3 needs 7,
        // so its threshold is 3 + 7 = 10.
        Assert.Equal("Unlock level 2: 3 more achievements, or buy for 0.99 USD", TextOf("level2 Buy Button/Text"));
        // The first play of a level goes through levelInfo; once its Start Button has been used,
        // the same Play button leads into the level within 0.1 s.
        Click("level1 Play Button");
        Assert.Equal("levelInfo", Engine.Scene);
        Load("levelSelection");
        // The chosen difficulty is remembered, so the level list shows at once on reload.
        Assert.True(Active("Level Canvas"));
        Click("level1 Help Button");
        Assert.Equal("levelInfo", Engine.Scene);
        Click("Start Button");
        Assert.Equal("levelSelection", Engine.Scene);
        Click("level1 Play Button");
        Run(0.1f);
        Assert.Equal("level1", Engine.Scene);

        var earned = new[] { "Everyone gets a ribbon", "Change of pace", "Half minute" };
        // Three achievements are completed through the service directly, meeting level 2's 3
        // without playing.
        var service = new AchievementService(earned.Select(n => new Achievement { Name = n }).ToList());
        foreach (var name in earned) service.SetProgressToAchievement(name, 1);
        service.CommitAchievementProgress();
        Load("levelSelection");
        // The unlock is announced on the next load of level selection and dismissed with OK; a
        // later load does not show it again, even after half a second.
        Assert.Equal("Level 2 unlocked!", TextOf("Unlocked Level Text"));
        Click("OK Button");
        Click("Normal Button");
        Assert.Equal("Unlock level 3: 7 more achievements, or buy for 0.99 USD", TextOf("level3 Buy Button/Text"));
        Assert.True(Active("level2 Play Button"));
        Assert.False(Active("level2 Buy Button"));
        Load("levelSelection");
        Run(0.5f);
        Assert.False(Active("Unlocked Level Canvas"));
    }

    [Fact]
    public void Job07_Buying_answers_unpaid_and_only_a_completed_purchase_unlocks()
    {
        Load("levelSelection");
        Click("Normal Button");
        // With no purchase completed, both buy buttons only report an unpaid purchase and unlock
        // nothing.
        Click("level2 Buy Button");
        Click("All Levels Buy Button");
        Run(0.5f);
        Assert.Contains("store: no purchase of unlock_level_2 (unpaid)", Engine.TakeReport());
        Assert.False(Active("level2 Play Button"));

        // Raising the store's purchase event directly is the completed purchase that unlocks level
        // 3, announced as in Job06.
        StoreEvents.OnMarketPurchase(Store.LEVEL_3, "test-device", new System.Collections.Generic.Dictionary<string, string>());
        Run(0.3f);
        Assert.Equal("Level 3 unlocked!", TextOf("Unlocked Level Text"));
        Click("OK Button");
        Assert.True(Active("level3 Play Button"));
    }

    [Fact]
    public void Job08_Level_info_shows_the_levels_panels_and_starts_it()
    {
        // levelInfo reads the level from LevelName; with returnToLevelSelect at 0 its Start Button
        // leads into the level, whereas in Job06 it led back to level selection.
        PlayerPrefs.SetString("LevelName", "level3");
        PlayerPrefs.SetFloat("returnToLevelSelect", 0);
        Load("levelInfo");
        Assert.True(Active("Level 3 Good Panel"));
        Assert.True(Active("Level 3 Bad Panel"));
        Assert.False(Active("Level 1 Good Panel"));
        // Invokes the click inside one frame without Click's extra frame, so the loading text can
        // be seen before the next frame changes the scene.
        Engine.Frame(Program.FindActive<Button>("Start Button").onClick.Invoke);
        Assert.True(Active("Loading Text"));
        Engine.Frame();
        Assert.Equal("level3", Engine.Scene);
    }

    [Fact]
    public void Job09_Playing_steers_eats_scores_rises_and_ends_on_an_enemy()
    {
        var game = Play("level1");
        var termite = GameObject.Find("Termite1");
        // Mouse X at 1 for 0.2 s brings the termite to x 1.0, checked to two decimals.
        Engine.SetAxis("Mouse X", 1);
        Run(0.2f);
        Engine.SetAxis("Mouse X", 0);
        Assert.Equal(1.0f, termite.transform.position.x, 2);

        // One wood block is worth 100 points, shown at once in the score text.
        DropOnTermite(game.GetComponent<CreateWoodBlocks>().woodBlockPrefab);
        Run(0.1f);
        Assert.Equal(100, termite.GetComponent<Termite>().TotalPoints);
        Assert.Equal("Score: 100", TextOf("Points Text"));
        Run(5);
        Assert.True(GameObject.FindGameObjectsWithTag("Item").Length > 0);
        // After 5 s more the spawners have made items and the object speed has reached 0.02 /
        // 0.98, about 0.0204, checked to four places.
        Assert.Equal(0.02f / 0.98f, game.ObjectSpeed, 4);
        // About 0.2 + 0.1 + 5 = 5.3 s of play have passed, so the time text begins with 5.
        Assert.StartsWith("Time: 5.", TextOf("Time Text"));
        // Axis 10 for 2 s would carry the termite far past the 1.0 that axis 1 gave in 0.2 s, so
        // the 5 × 0.5625 − 0.3 = 2.5125 it ends at is a limit on its movement.
        Engine.SetAxis("Mouse X", 10);
        Run(2);
        Engine.SetAxis("Mouse X", 0);
        Assert.Equal(5 * 0.5625f - 0.3f, termite.transform.position.x, 3);

        // An enemy termite leaves a nearer item sunk below its band for one still above it.
        foreach (var spawner in game.GetComponentsInChildren<CreateObjects>()) spawner.SpawningEnabled = false;
        // With spawning off and every item gone, only the two blocks placed below are left for the
        // enemy.
        foreach (var item in GameObject.FindGameObjectsWithTag("Item")) UnityEngine.Object.Destroy(item);
        var woodBlock = game.GetComponent<CreateWoodBlocks>().woodBlockPrefab;
        var enemy = UnityEngine.Object.Instantiate(game.GetComponent<CreateEasyEnemyTermites>().easyEnemyTermitePrefab, new Vector3(-2, 0, 0), Quaternion.identity);
        Run(0.1f);
        UnityEngine.Object.Instantiate(woodBlock, new Vector3(-2, -2.9f, 0), Quaternion.identity);
        UnityEngine.Object.Instantiate(woodBlock, new Vector3(2, 6, 0), Quaternion.identity);
        Run(1);
        // Past -1.9 means it left x -2, above the block sunk to y -2.9, for the one at (2, 6).
        Assert.True(enemy.transform.position.x > -1.9f);

        // A knot pauses the game at once, and the game over scene follows within 3 s.
        DropOnTermite(game.GetComponent<CreateKnots>().knotPrefab);
        Run(0.1f);
        Assert.True(game.IsPaused);
        Run(3);
        Assert.Equal("gameOver", Engine.Scene);
        // The high score is the 100 from the single wood block, and LevelName tells gameOver which
        // level ended.
        Assert.Equal(100, PlayerPrefs.GetInt("level1HighScore"));
        Assert.Equal("level1", PlayerPrefs.GetString("LevelName"));
    }

    [Fact]
    public void Job10_Tutorial_freezes_the_game_until_dismissed_and_is_not_shown_again()
    {
        // Load rather than Play leaves TutorialComplete unset on the fresh prefs, so the tutorial
        // runs.
        PlayerPrefs.SetString("Difficulty", "Normal");
        Load("level2");
        // Up to 1500 frames wait for the tutorial's GUI button to appear.
        for (int i = 0; i < 1500 && !Engine.GuiButtons.Contains("Eat the wood blocks for points!"); i++) Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Run(1);
        Assert.Equal(0f, Time.timeScale);
        // While paused the tutorial button cannot be clicked, and time stays frozen for 2 s more.
        Engine.PressKey("p");
        Engine.Frame();
        Assert.False(Engine.ClickGui("Eat the wood blocks for points!"));
        Run(2);
        Assert.Equal(0f, Time.timeScale);
        // The tutorial is dismissed only after the pause menu is closed.
        Click("Resume Button");
        Click("Eat the wood blocks for points!");
        Run(2.5f);
        // Dismissing restores time, records the tutorial as done and lets wood blocks spawn.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
        Assert.True(GameObject.Find("GameManager").GetComponent<CreateWoodBlocks>().SpawningEnabled);
    }

    [Fact]
    public void Job11_Pause_menu_resumes_restarts_with_ads_and_leaves_saving_progress()
    {
        var game = Play("level1");
        Engine.PressKey("p");
        Engine.Frame();
        Assert.True(game.IsPaused);
        Assert.True(Active("Pause Canvas"));
        // Escape closes the pause menu, taking two frames before the game runs again at full time
        // scale.
        Engine.PressKey("escape");
        Engine.Frame();
        Engine.Frame();
        Assert.False(game.IsPaused);
        Assert.Equal(1f, Time.timeScale);

        Engine.PressKey("p");
        Engine.Frame();
        Click("Resume Button");
        Assert.False(game.IsPaused);
        // A countdown of 0 makes the next restart show an ad and set the countdown back to 4.
        PlayerPrefs.SetInt("Show Ad Countdown", 0);
        Engine.PressKey("p");
        Engine.Frame();
        Click("Restart Button");
        Engine.Frame();
        Assert.Contains("ad video shown", Engine.TakeReport());
        Assert.Equal("level1", Engine.Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("Show Ad Countdown"));

        // Play for 0.3 s earns Everyone gets a ribbon, as Job14 shows, and leaving by the main
        // menu must save it and undo the pause of time and audio.
        Run(0.3f);
        Engine.PressKey("p");
        Engine.Frame();
        Click("Main Menu Button");
        Assert.Equal("mainMenu", Engine.Scene);
        Assert.True(CyteNo.Identity.PlayerPrefs.HasKey("achievement_Everyone gets a ribbon"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void Job12_Game_over_submits_the_score_and_opens_the_board_at_the_player()
    {
        PlayerPrefs.SetInt("Score", 1234);
        // gameOver reads the score and level from prefs; with no server it still shows the score,
        // beside an error message.
        PlayerPrefs.SetString("LevelName", "level1");
        PlayerPrefs.SetString("LevelSelectionType", "game");
        Load("gameOver");
        Assert.True(Active("ErrorMessage"));
        Assert.Equal("Score: 1234", TextOf("Score Text"));

        StartServer();
        var player = SignIn();
        PlayerPrefs.SetString("Difficulty", "Normal");
        Load("gameOver");
        // The board arrives from the server over real time, hence RunUntil.
        RunUntil(() => Active("ScorePanel(Clone)"));
        // The only score on the board ranks 1, shows a thousands separator and has its row tinted,
        // the colours compared as strings.
        Assert.Equal("Rank: 1", TextOf("Rank Text"));
        var row = GameObject.Find("ScorePanel(Clone)");
        Assert.Equal(player.DisplayName, TextOf("ScorePanel(Clone)/Player Name"));
        Assert.Equal("1,234", TextOf("ScorePanel(Clone)/Value"));
        Assert.Equal(new Color(1, 0.9f, 0.4f).ToString(), row.GetComponent<Image>().color.ToString());
        Assert.False(Active("ErrorMessage"));
    }

    [Fact]
    public void Job13_Leaderboard_mode_shows_the_levels_board_from_the_first_page()
    {
        StartServer();
        var player = SignIn();
        // Puts a 900 straight onto the board that level1 on Hard opens, as the check of its value
        // shows.
        new ApiScoreRepository().SubmitScore(new Score("Tree - Hard", player, 0, 900, System.DateTime.Now), rank => { });
        Click("LeaderboardButton");
        Click("Hard Button");
        // In leaderboard mode there are no help buttons and Play opens the level's board in
        // gameOver.
        Assert.False(Active("level1 Help Button"));
        Click("level1 Play Button");
        Assert.Equal("gameOver", Engine.Scene);
        RunUntil(() => Active("ScorePanel(Clone)"));
        Assert.Equal("900", TextOf("ScorePanel(Clone)/Value"));
        // No game was played, so rank and score stay empty, and one short page needs no page
        // buttons.
        Assert.Equal("", TextOf("Rank Text"));
        Assert.Equal("", TextOf("Score Text"));
        Assert.False(Active("Previous Page Button"));
        Assert.False(Active("Next Page Button"));
        Click("Select Level Button");
        Assert.True(Active("Level Canvas"));
    }

    [Fact]
    public void Job14_Achievements_unlock_in_play_are_kept_and_listed()
    {
        Play("level1");
        Run(0.3f);
        // The first achievement comes within 0.3 s of play, with its sound and a flash message.
        Assert.Contains("sound achievement at volume 1", Engine.TakeReport());
        Assert.Equal("Completed \"Everyone gets a ribbon\"!", TextOf("Flash Panel(Clone)/Message"));
        Load("mainMenu");

        // A new run of the game on the same device.
        Engine.Reset();
        // Keeps the same prefs file, so the achievement saved before the reset is still there.
        Engine.PrefsPath = prefsFile;
        PlayerPrefs.SetString("PreviousSceneName", "mainMenu");
        Load("achievements");
        Assert.Equal("1/49", TextOf("Canvas/Progress Panel/Progress"));
        Assert.False(Active("Back Button"));
        Assert.False(Active("Restart Button"));
        var content = GameObject.Find("AchievementList/Viewport/Content").transform;
        // All 49 achievements are listed, the completed one last at index 48 and an unstarted one
        // at 0/10 first.
        Assert.Equal(49, content.childCount);
        Assert.Equal("Tour of Duty", content.GetChild(0).Find("Name").GetComponent<Text>().text);
        Assert.Equal("Everyone gets a ribbon", content.GetChild(48).Find("Name").GetComponent<Text>().text);
        Assert.Equal("0/10", content.GetChild(0).Find("Progress").GetComponent<Text>().text);

        // Changing the record's stored text while keeping the value 1 makes the list stop counting
        // it: 1/49 turns to 0/49.
        PlayerPrefs.SetString("achievement_Everyone gets a ribbon", PlayerPrefs.GetString("achievement_Everyone gets a ribbon").Replace("1|", "1.0|"));
        Load("achievements");
        Assert.Equal("0/49", TextOf("Canvas/Progress Panel/Progress"));
        Assert.True(Active("Back Button"));
    }

    [Fact]
    public void Job15_Credits_list_categories_open_links_scroll_and_go_back()
    {
        Load("credits");
        var texts = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null).Select(o => o.GetComponent<Text>().text).ToList();
        Assert.Contains("Music", texts);
        Assert.Contains("SoundEffects", texts);
        Assert.Contains("Game design and code", texts);
        Click("music");
        Assert.Contains("opened https://example.com/music", Engine.TakeReport());
        var content = GameObject.Find("Scroll Content").transform;
        Run(1);
        // The credits scroll up on their own, past y 100 within a second.
        Assert.True(content.position.y > 100);
        Click("Back Button");
        Assert.Equal("mainMenu", Engine.Scene);
    }

    [Fact]
    public void Job16_Win_cheers_after_a_tenth_of_a_second_and_goes_back_to_game_over()
    {
        PlayerPrefs.SetFloat("Sound Effects Volume", 0.8f);
        Load("win");
        Assert.Contains("music win at volume 1", Engine.TakeReport());
        // No cheer at 0.06 s but one by 0.12 s, so the sound waits a tenth of a second.
        Run(0.06f);
        Assert.Empty(Engine.TakeReport());
        Run(0.06f);
        Assert.Contains("sound yay at volume 0.64", Engine.TakeReport());
        Click("Back Button");
        Assert.Equal("gameOver", Engine.Scene);
    }

    [Fact]
    public void Job17_Music_carries_on_in_menus_and_each_level_plays_its_track()
    {
        PlayerPrefs.SetFloat("Music Volume", 0.4f);
        Load("mainMenu");
        Assert.Contains("music mainMenu at volume 1", Engine.TakeReport());
        var music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        // The saved volume is on the music source even though the report line for the track says
        // 1.
        Assert.Equal(0.4f, music.volume);
        Click("StartButton");
        // Going on to level selection keeps the menu track playing rather than starting it again.
        Assert.DoesNotContain(Engine.TakeReport(), line => line.StartsWith("music"));
        Play("level2", "Hard");
        // Each level and difficulty has its track; level2 on Hard plays level2-Hard at the saved
        // 0.4, from the same music source.
        Assert.Contains("music level2-Hard at volume 0.4", Engine.TakeReport());
        Assert.Same(music, GameObject.Find("MusicManager").GetComponent<AudioSource>());
        Engine.PressKey("p");
        Engine.Frame();
        Click("Main Menu Button");
        // Back in the main menu its track starts again, now at the saved volume.
        Assert.Contains("music mainMenu at volume 0.4", Engine.TakeReport());
    }
}
