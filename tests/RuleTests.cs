/*
 * Exercises the game's rules through the GameTest harness: achievement progress and storage,
 * device-bound protected records, level unlocks, scoring, spawn scaling, difficulty timing, mobile
 * input, game-over flow, ad pacing, leaderboard paging and SimpleJSON. Each test sets state with
 * Play, Load, PlayerPrefs or Engine settings, advances time with Run, Engine.Frame or RunUntil,
 * then reads scene objects and component fields. The PlayerPrefs alias names Unity's raw store,
 * while CyteNo.Identity.PlayerPrefs is the protected wrapper, so writing through one and reading
 * through the other checks the seal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyteNo.Identity;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = UnityEngine.PlayerPrefs;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Builds a fresh list on every call so each service gets its own objects; Streak needs three
    /// units of progress and Once needs one.
    /// </summary>
    static List<Achievement> Definitions()
    {
        return new List<Achievement> { new Achievement { Name = "Streak", Target = 3 }, new Achievement { Name = "Once", Target = 1 } };
    }

    [Fact]
    public void Achievement_service_unlocks_once_and_keeps_only_committed_progress()
    {
        var service = new AchievementService(Definitions());
        // The first two steps leave Streak at 1 and 2 of 3 and return false; the third reaches 3
        // and returns true, and a fourth returns false because it is already unlocked.
        Assert.False(service.AddProgressToAchievement("Streak", 1));
        Assert.False(service.AddProgressToAchievement("Streak", 1));
        Assert.True(service.AddProgressToAchievement("Streak", 1));
        Assert.False(service.AddProgressToAchievement("Streak", 1));
        Assert.False(service.SetProgressToAchievement("Unknown", 1));
        // Setting 5 against a target of 1 unlocks Once, yet its Progress reads 1, so progress is
        // held at the target, and a repeat set returns false.
        Assert.True(service.SetProgressToAchievement("Once", 5));
        Assert.False(service.SetProgressToAchievement("Once", 5));
        Assert.Equal(1, service.GetAchievementByName("Once").Progress);
        // A new service built before any commit sees none of this progress.
        Assert.False(new AchievementService(Definitions()).GetAchievementByName("Streak").Unlocked);

        // Only Streak is committed, so the next service reloads Streak as unlocked while Once,
        // never committed, stays locked.
        service.CommitAchievementProgress("Streak");
        var again = new AchievementService(Definitions());
        Assert.True(again.GetAchievementByName("Streak").Unlocked);
        Assert.False(again.GetAchievementByName("Once").Unlocked);
        // After the reset, a third service starts Streak at 0.
        again.ResetAchievements();
        Assert.Equal(0, new AchievementService(Definitions()).GetAchievementByName("Streak").Progress);
    }

    [Fact]
    public void Developer_test_progress_counts_only_against_a_localhost_server()
    {
        var controller = new GameObject("AchievementController").AddComponent<AchievementController>();
        controller.InitializeAchievements(Definitions());
        // With the default Identity.ApiUrl the call changes nothing; once the URL points at
        // localhost it adds progress, and the range 1 to 3 leaves the step size open.
        controller.TestAddProgressToAchievement("Streak");
        Assert.Equal(0, controller.GetAchievementByName("Streak").Progress);
        Identity.ApiUrl = "http://localhost:1";
        controller.TestAddProgressToAchievement("Streak");
        Assert.InRange(controller.GetAchievementByName("Streak").Progress, 1, 3);
    }

    [Fact]
    public void Protected_records_count_as_absent_when_edited_unsealed_or_under_another_key()
    {
        // Values written through the wrapper read back as their plain text.
        CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", "test-device,Achievement");
        Assert.Equal("test-device,Achievement", CyteNo.Identity.PlayerPrefs.GetString("unlock_level_2"));
        // Rewriting the raw stored string, here swapping the device part, makes the wrapper report
        // the key as absent.
        PlayerPrefs.SetString("unlock_level_2", PlayerPrefs.GetString("unlock_level_2").Replace("test-device", "my-device"));
        Assert.False(CyteNo.Identity.PlayerPrefs.HasKey("unlock_level_2"));
        // A raw value never written through the wrapper is absent as well.
        PlayerPrefs.SetString("unlock_level_3", "test-device,forged");
        Assert.False(CyteNo.Identity.PlayerPrefs.HasKey("unlock_level_3"));
        CyteNo.Identity.PlayerPrefs.SetString("no_ads", "test-device,restored");
        // Calling SetupCheatDetection with a different key makes the record sealed earlier
        // unreadable.
        new PlayerService().SetupCheatDetection("another key");
        Assert.False(CyteNo.Identity.PlayerPrefs.HasKey("no_ads"));
    }

    [Fact]
    public void Unlock_records_count_only_for_this_device_and_all_levels_opens_every_level()
    {
        Load("levelSelection");
        Click("Normal Button");
        // A record naming another device leaves level 2 locked, with Play hidden and Buy shown.
        CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", "other-device,receipt");
        Run(0.3f);
        Assert.False(Active("level2 Play Button"));
        Assert.True(Active("level2 Buy Button"));

        // A record for this device opens every level, and each unlock is shown on a canvas that
        // the loop dismisses with OK until the canvas hides, collecting the four texts in order.
        CyteNo.Identity.PlayerPrefs.SetString("unlock_all_levels", "test-device,restored");
        Run(0.3f);
        var shown = new List<string>();
        while (Active("Unlocked Level Canvas"))
        {
            shown.Add(TextOf("Unlocked Level Text"));
            Click("OK Button");
        }
        Assert.Equal(new[] { "Level 2 unlocked!", "Level 3 unlocked!", "Level 4 unlocked!", "Level 5 unlocked!" }, shown);
        Assert.True(new[] { 2, 3, 4, 5 }.All(i => Active("level" + i + " Play Button") && !Active("level" + i + " Buy Button")));
        Assert.False(Active("All Levels Buy Button"));
    }

    [Fact]
    public void Eating_scores_by_item_and_by_boost_or_poison()
    {
        var game = Play("level2");
        var termite = GameObject.Find("Termite1").GetComponent<Termite>();
        // The pen placed at (3, 6) is the enemy the bomb must remove; Unity's overloaded ==
        // reports a destroyed object as null, which is why the check uses == rather than
        // Assert.Null.
        var enemy = UnityEngine.Object.Instantiate(game.GetComponent<CreatePens>().penPrefab, new Vector3(3, 6, 0), Quaternion.identity);
        Assert.Equal(2000, Eat(game.GetComponent<CreateCoins>().coinPrefab));
        Assert.Equal(2500, Eat(game.GetComponent<CreateBombs>().bombPrefab));
        Assert.True(enemy == null);
        Assert.True(game.EnemiesBeingBlownUp);
        var camera = GameObject.Find("Camera").transform;
        // The camera check samples x over three frames and needs at least one to be nonzero.
        Assert.Contains(Enumerable.Range(0, 3).Select(i => { Engine.Frame(); return camera.position.x; }), x => x != 0);
        Assert.Equal(2000, Eat(game.GetComponent<CreatePoison>().poisonPrefab));
        Assert.True(game.Poisoned);
        Assert.Equal(1900, Eat(game.GetComponent<CreateWoodBlocks>().woodBlockPrefab));
        // Five seconds pass, and the saw dust is eaten only after this wait.
        Run(5);
        // Setting TotalPoints to 9950 puts the saw dust result at 10000, after which the White
        // Cape is expected in grey (182 of 255 per channel) and the Cape Progress Bar at 0.
        termite.TotalPoints = 9950;
        Assert.Equal(10000, Eat(game.GetComponent<CreateSawDust>().sawDustPrefab));
        Assert.Equal(new Color(182f / 255, 182f / 255, 182f / 255).ToString(), GameObject.Find("White Cape").GetComponent<SpriteRenderer>().color.ToString());
        Assert.Equal(0f, GameObject.Find("Cape Progress Bar").GetComponent<Slider>().value);

        game = Play("level1");
        Assert.Equal(500, Eat(game.GetComponent<CreateEnergys>().energyPrefab));
        Assert.True(game.EnergyBoost);
        Assert.Equal(750, Eat(game.GetComponent<CreateSawDust>().sawDustPrefab));
        Assert.Equal(3250, Eat(game.GetComponent<CreateEnergys>().energyPrefab));
    }

    [Fact]
    public void Boost_and_poison_scale_spawning_and_their_end_undoes_it()
    {
        var game = Play("level1");
        // IncreaseDifficulty is turned off so only the boost and the poison move the spawn values.
        game.GetComponent<IncreaseDifficulty>().enabled = false;
        var wood = game.GetComponent<CreateWoodBlocks>();
        Eat(game.GetComponent<CreateEnergys>().energyPrefab);
        Assert.True(game.EnergyBoost);
        // Zeroing the timer and setting odds to 2 before one frame shows the boost recomputing
        // both from their defaults divided by 1.5; a default of 50 would give (int)(50 / 1.5) =
        // 33.
        wood.objectNoSpawningTimer = 0;
        wood.objectGenerationOdds = 2;
        Engine.Frame();
        Assert.Equal((int)(wood.defaultObjectGenerationOdds / 1.5f), wood.objectGenerationOdds);
        Assert.Equal(wood.defaultObjectNoSpawningTimer / 1.5f, wood.objectNoSpawningTimer, 4);
        // Spawning is stopped so the odds stay put until the boost ends, which multiplies them
        // back by 1.5 with truncation: 33 gives 49, not 50, while the timer returns exactly to its
        // default.
        wood.SpawningEnabled = false;
        int odds = wood.objectGenerationOdds;
        Run(5);
        Assert.False(game.EnergyBoost);
        Assert.Equal((int)(odds * 1.5f), wood.objectGenerationOdds);
        Assert.Equal(wood.defaultObjectNoSpawningTimer, wood.objectNoSpawningTimer, 4);

        wood.SpawningEnabled = true;
        Eat(game.GetComponent<CreatePoison>().poisonPrefab);
        Assert.True(game.Poisoned);
        wood.objectNoSpawningTimer = 0;
        wood.objectGenerationOdds = 2;
        Engine.Frame();
        // Poison uses 0.8 instead, so dividing raises the odds: 50 would give 62, and the end
        // multiplies by 0.8 to give (int)(62 * 0.8) = 49.
        Assert.Equal((int)(wood.defaultObjectGenerationOdds / 0.8f), wood.objectGenerationOdds);
        wood.SpawningEnabled = false;
        odds = wood.objectGenerationOdds;
        Run(5);
        Assert.False(game.Poisoned);
        Assert.Equal((int)(odds * 0.8f), wood.objectGenerationOdds);
    }

    [Fact]
    public void Enemies_every_minute_and_difficulty_every_five_seconds_scale_by_difficulty()
    {
        // Insane starts with ObjectSpeed 0.04, default wood odds 50 and four enemy termites at
        // most.
        var game = Play("level1", "Insane");
        Assert.Equal(0.02f / 0.5f, game.ObjectSpeed, 4);
        Assert.Equal(50, game.GetComponent<CreateWoodBlocks>().defaultObjectGenerationOdds);
        Assert.Equal(4, game.MaxEnemyTermiteAmount);
        // The tutorial and the termite's collider are switched off so nothing interrupts the 61
        // seconds.
        game.GetComponent<InteractiveTutorial>().enabled = false;
        GameObject.Find("Termite1").GetComponent<Collider2D>().enabled = false;
        Run(61);
        // One minute adds one enemy slot, and twelve five-second steps each divide the speed by
        // 0.98: 0.04 / 0.98^12 is about 0.051.
        Assert.Equal(5, game.MaxEnemyTermiteAmount);
        Assert.Equal(0.04f / (float)Math.Pow(0.98, 12), game.ObjectSpeed, 3);
    }

    [Fact]
    public void Mobile_steering_follows_touch_or_tilt_and_three_fingers_pause()
    {
        Engine.Platform = RuntimePlatform.Android;
        var game = Play("level1");
        var termite = GameObject.Find("Termite1").transform;
        // One touch at the right edge, halfway up the screen, held for 0.2 seconds.
        Engine.SetTouches(new Vector2(Screen.width, Screen.height / 2f));
        Run(0.2f);
        Engine.SetTouches();
        // 1.5 of the way from (0, -0.5) towards the touch's point (2.8125, 0).
        Assert.Equal(1.48f, termite.position.x, 2);
        Assert.Equal(-0.24f, termite.position.y, 2);

        PlayerPrefs.SetString("Control Scheme", "Tilt Controls");
        game = Play("level1");
        termite = GameObject.Find("Termite1").transform;
        Engine.SetAcceleration(new Vector3(0, 1, 0));
        Run(0.2f);
        // Tilting straight up moves the termite 1.5 units from its start at y = -0.5.
        Assert.Equal(1.5f, termite.position.y + 0.5f, 2);

        // Three touches pause the game, and holding them for a further frame keeps it paused; only
        // lifting them and touching again with three resumes play.
        Engine.SetTouches(new Vector2(1, 1), new Vector2(2, 2), new Vector2(3, 3));
        Engine.Frame();
        Assert.True(game.IsPaused);
        Engine.Frame();
        Assert.True(game.IsPaused);
        Engine.SetTouches();
        Engine.Frame();
        Engine.SetTouches(new Vector2(1, 1), new Vector2(2, 2), new Vector2(3, 3));
        Engine.Frame();
        Assert.False(game.IsPaused);
    }

    [Fact]
    public void A_run_ending_while_a_tutorial_object_falls_still_reaches_the_game_over()
    {
        PlayerPrefs.SetString("Difficulty", "Normal");
        Load("level1");
        var game = GameObject.Find("GameManager").GetComponent<GameManager>();
        // On Normal, the easy enemy termite dropped on the player pauses the game; the wood block
        // placed near the termite at (-2, 0.2) falls during that pause, and three seconds later
        // the scene must still be gameOver.
        DropOnTermite(game.GetComponent<CreateEasyEnemyTermites>().easyEnemyTermitePrefab);
        Run(0.1f);
        Assert.True(game.IsPaused);
        UnityEngine.Object.Instantiate(game.GetComponent<CreateWoodBlocks>().woodBlockPrefab, new Vector3(-2, 0.2f, 0), Quaternion.identity);
        Run(3);
        Assert.Equal("gameOver", Engine.Scene);
    }

    [Fact]
    public void An_ad_comes_every_fifth_game_over_when_connected_and_not_removed()
    {
        Identity.Connected = true;
        // Each tuple is the starting countdown, whether no_ads is sealed, and whether an ad is
        // expected.
        foreach (var (countdown, removed, ad) in new[] { (4, false, false), (0, false, true), (0, true, false) })
        {
            PlayerPrefs.SetInt("Show Ad Countdown", countdown);
            if (removed) CyteNo.Identity.PlayerPrefs.SetString("no_ads", "test-device,restored");
            var game = Play("level1");
            DropOnTermite(game.GetComponent<CreateKnots>().knotPrefab);
            Engine.TakeReport();
            Run(3.1f);
            Assert.Equal("gameOver", Engine.Scene);
            Assert.Equal(ad, Engine.TakeReport().Contains("ad video shown"));
            // Expected counts: 4 drops to 3 with no ad, 0 shows an ad and goes back to 4, and with
            // ads removed 0 stays 0 and no ad is shown.
            Assert.Equal(removed ? 0 : ad ? 4 : 3, PlayerPrefs.GetInt("Show Ad Countdown"));
        }
    }

    [Fact]
    public void Leaderboard_pages_hold_fifty_ranks_and_open_at_the_submitted_rank()
    {
        StartServer();
        SignIn();
        var scores = new ApiScoreRepository();
        // A hundred and twenty devices submit 9990 down to 8800 in steps of 10; 49 of these beat
        // 9505, so the player's rank is 50, the last row of page 0.
        for (int i = 1; i <= 120; i++)
        {
            Engine.DeviceId = "device-" + i;
            scores.SubmitScore(new Score("Tree - Normal", new ApiPlayerRepository().Login(), 0, 10000 - i * 10, DateTime.Now), rank => { });
        }
        Engine.DeviceId = "test-device";
        new ApiPlayerRepository().Login();

        PlayerPrefs.SetString("LevelName", "level1");
        PlayerPrefs.SetString("Difficulty", "Normal");
        PlayerPrefs.SetString("LevelSelectionType", "game");
        PlayerPrefs.SetInt("Score", 9505);
        Load("gameOver");
        var board = GameObject.Find("Leaderboard").GetComponent<LeaderboardController>();
        // Three pages are expected, holding 50, 50 and 20 ranks, and the board opens on page 0
        // with nextPage 1.
        RunUntil(() => Active("ScorePanel(Clone)") && board.page == 0 && GameObject.Find("Viewport/Content").transform.childCount == 50);
        Assert.Equal(1, board.nextPage);
        Assert.True(Active("Next Page Button"));
        Assert.False(Active("Previous Page Button"));
        var own = GameObject.Find("Viewport/Content").transform.Cast<Transform>().Single(t => t.Find("Rank").GetComponent<Text>().text == "50");
        // The player's own row, rank 50, is tinted (1, 0.9, 0.4).
        Assert.Equal(new Color(1, 0.9f, 0.4f).ToString(), own.GetComponent<Image>().color.ToString());

        Click("Next Page Button");
        RunUntil(() => board.nextPage == 2 && Active("Next Page Button"));
        Click("Next Page Button");
        // On the last page nextPage stays 2, the Next button hides and Previous shows.
        RunUntil(() => board.page == 2 && board.nextPage == 2 && !Active("Next Page Button"));
        Assert.True(Active("Previous Page Button"));
    }

    [Fact]
    public void Json_nodes_parse_nested_values_and_write_them_back()
    {
        var node = JSON.Parse("{ \"a\": [1, \"x\\\"y\\u0041\", {\"b\": true}], \"c\": null, \"d\": -2.5 }");
        Assert.Equal(3, node["a"].Count);
        Assert.Equal(1, node["a"][0].AsInt);
        Assert.Equal("x\"yA", node["a"][1].Value);
        Assert.True(node["a"][2]["b"].AsBool);
        Assert.Equal(-2.5f, node["d"].AsFloat);
        // A key that is not present returns null instead of throwing.
        Assert.Null(node["missing"]);
        // When written back, every scalar becomes a quoted string, and null becomes "".
        Assert.Equal("{\"a\":[\"1\",\"x\\\"yA\",{\"b\":\"true\"}],\"c\":\"\",\"d\":\"-2.5\"}", node.ToString());
        // The unclosed array makes Parse throw FormatException.
        Assert.Throws<FormatException>(() => JSON.Parse("{\"a\": [1, 2}"));
    }
}
