/*
 * Plays the game's scripts through Host on the stub engine and checks the loaded scene,
 * PlayerPrefs, the objects shown and the lines the stubs print. Each test begins in the
 * constructor, which wipes PlayerPrefs, the ad state, NewMenu.testSignin and the joystick vector,
 * and sends console output to a fresh log. Play restarts the host, so every call to it starts from
 * an empty world, and then gives each input with 90 frames after it. Timing asserts rest on
 * Host.Frame being 1/30 s and on Run rounding to whole frames.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The sixteen jobs of the game, one test each, then the rules they rest on. One class: the tests
// share static state, so they run one at a time.
public class JobTests
{
	/// <summary>
	/// Holds every Debug.Log line of this test, and Logged counts within it.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		// DeleteAll also rewrites PlayerPrefs.txt with nothing in it, so a value a test sets
		// beforehand reaches only the scenes that test then plays.
		PlayerPrefs.DeleteAll();
		// Without the menu's Initialize call the stub reports no ad ready.
		Advertisement.isInitialized = false;
		NewMenu.testSignin = false;
		NewTouch.InputVector = Vector3.zero;
		// Redirected after the resets, so only the test's own output is counted.
		Console.SetOut(log);
	}

	// Starts in the scene, then gives each input with three seconds of frames after it.
	static void Play(string scene, params string[] inputs)
	{
		Host.Start(scene);
		Host.Run(3);
		foreach (string input in inputs)
		{
			Host.Do(input);
			Host.Run(3);
		}
	}

	/// <summary>
	/// Takes the first active match. An empty result throws IndexOutOfRangeException, which fails
	/// the test.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>()[0]; }
	/// <summary>
	/// GameObject.Find in the stub skips objects that are hidden themselves or through a parent.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name); }
	static string Scene { get { return Application.loadedLevelName; } }
	/// <summary>
	/// Counts the literal text, with regex characters escaped, across the whole log.
	/// </summary>
	int Logged(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

	[Fact]
	public void MenuOpens()
	{
		Host.Start("MenuNew");
		// One frame loads the menu and runs its Start, so the Play button sits at its start scale
		// with x 0. Three seconds later x has settled at 1.
		Host.Run(Host.Frame);
		Assert.Equal(0, GameObject.Find("Play").transform.localScale.x);
		Host.Run(3);
		Assert.Equal(1, GameObject.Find("Play").transform.localScale.x, 3);
		Assert.True(Advertisement.isInitialized);
		Assert.Equal(1, Logged("SDK: actions for page"));
		Assert.Equal(1, Logged("plus buttons shown"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicBool"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundBool"));
		Host.Do("Play");
		Host.Run(3);
		Host.Do("Back");
		Host.Run(3);
		Assert.Equal("MenuNew", Scene);
		Assert.Equal(1, Logged("sign-in requested"));
		// The menu opens twice but the music is logged once: PlayBg skips a source that is already
		// playing, and the stub never stops it.
		Assert.Equal(1, Logged("Sound: Music (looping)"));
	}

	[Fact]
	public void MenuButtons()
	{
		Play("MenuNew", "MoreGames", "Play");
		Assert.Equal("CharSel", Scene);
		Assert.Equal(1, Logged("OpenURL: market://search?q=pub:Sample Studio"));
		Assert.Equal(1, Logged("plus buttons hidden"));
		// One click each for MoreGames and Play.
		Assert.Equal(2, Logged("Sound: Click"));
		Play("MenuNew");
		Host.Do("Settings");
		// The load is pending right after the click, so a single frame shows the new scene, with
		// no delay in between.
		Host.Run(Host.Frame);
		Assert.Equal("Settings", Scene);
		Play("MenuNew");
		Host.Do("Store");
		Host.Run(Host.Frame);
		Assert.Equal("Store", Scene);
	}

	[Fact]
	public void AchievementsAndLeaderboard()
	{
		Play("MenuNew", "Ach", "Ldb");
		Assert.Equal(1, Logged("Play Games: achievements requested"));
		Assert.Equal(1, Logged("Play Games: leaderboard requested"));
	}

	[Fact]
	public void EscapeOnMenuShowsExitDialog()
	{
		Play("MenuNew", "Escape");
		Assert.Equal(1, Logged("SDK: exit dialog shown"));
		Assert.Equal("MenuNew", Scene);
	}

	[Fact]
	public void CharacterBrowsing()
	{
		PlayerPrefs.SetInt("SoundBool", 1);
		Play("CharSel", "Next");
		NEwCharSel select = Find<NEwCharSel>();
		Assert.Equal(2, select.CountForCharsel);
		// Each Next turns the carousel 72 degrees, 360 / 5, so character 2 sits at 72.
		Assert.Equal(72, select.RotaingObj.transform.rotation.eulerAngles.y, 1);
		Assert.Equal("Unshaded", select.Player2Obj.GetComponent<SkinnedMeshRenderer>().material.name);
		Assert.Equal("Shaded", select.Player1Obj.GetComponent<SkinnedMeshRenderer>().material.name);
		Assert.True(Shown("Prev"));
		Host.Do("Prev");
		Host.Run(0.5f);
		Assert.Equal(1, select.CountForCharsel);
		// Half a second after Prev the carousel is still 22 degrees from character 1: the turn
		// back takes time.
		Assert.Equal(22, Quaternion.Angle(Quaternion.identity, select.RotaingObj.transform.rotation), 1);
		Assert.False(Shown("Prev"));
		Assert.Equal(1, Logged("Sound: CharAppear"));
		Assert.Equal(1, Logged("Sound: CharDisappear"));
	}

	[Fact]
	public void BuyingACharacterWithCoins()
	{
		PlayerPrefs.SetInt("TotalScore", 25000);
		Play("CharSel");
		Assert.Equal("Available", Find<NEwCharSel>().PlayerAvaiText.text);
		Assert.True(Shown("Select"));
		Play("CharSel", "Next", "Next");
		// Character 3 costs 20,000, so 25,000 coins buy it and leave 5,000.
		Assert.Equal("20,000", Find<NEwCharSel>().PlayerAvaiText.text);
		Assert.False(Shown("Select"));
		Host.Do("Purchase");
		Host.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Player3Buyed"));
		Assert.Equal(5000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("5000", Find<NEwCharSel>().TotalCoins.text);
		Assert.Equal("Available", Find<NEwCharSel>().PlayerAvaiText.text);
		Assert.True(Shown("Select"));
		Assert.False(Shown("Purchase"));
	}

	[Fact]
	public void SelectBackAndEscape()
	{
		Play("CharSel", "Select");
		Assert.Equal("LevelSelection", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedChar"));
		Play("CharSel", "Back");
		Assert.Equal("MenuNew", Scene);
		Play("CharSel", "Escape");
		Assert.Equal("MenuNew", Scene);
	}

	[Fact]
	public void BuyAllAsksBillingWhichAnswersUnpaid()
	{
		Play("CharSel", "BuyAllChars", "Next");
		// The billing stub never pays, so character 2 stays locked and level 2 stays hidden.
		Assert.Equal(1, Logged("purchase of " + InAppPurchaseManager.allSkus[5] + " requested; unpaid"));
		Assert.False(Shown("Select"));
		Play("LevelSelection", "BuyAllLevels");
		Assert.Equal(1, Logged("purchase of " + InAppPurchaseManager.allSkus[6] + " requested; unpaid"));
		Assert.False(Shown("2"));
	}

	[Fact]
	public void LevelSelectLocksAndPages()
	{
		Play("LevelSelection");
		Assert.True(Shown("1"));
		Assert.False(Shown("Lock1"));
		Assert.True(Shown("Lock2"));
		Assert.False(Shown("2"));
		// With 10 unlocked, page two shows level 10 and the lock on 11, and page one is hidden.
		PlayerPrefs.SetInt("UnLockedLevels", 10);
		Play("LevelSelection", "Next");
		Assert.True(Shown("10"));
		Assert.True(Shown("Lock11"));
		Assert.False(Shown("1"));
		Host.Do("Prev");
		Host.Run(1);
		Assert.True(Shown("8"));
		Assert.False(Shown("10"));
		Host.Do("Back");
		Host.Run(1);
		Assert.Equal("CharSel", Scene);
	}

	[Fact]
	public void PickingALevelLoadsIt()
	{
		Play("LevelSelection", "1");
		Assert.Equal(1, PlayerPrefs.GetInt("ClickedLevel"));
		Assert.Equal("Level1", Scene);
		Assert.True(Find<NewGameMAnager>().IsLevel1);
	}

	[Fact]
	public void LevelFightCountsDeathsOnceAndCompletes()
	{
		Play("Level2", "hit:40");
		// 60 health left out of 100 gives a fill of 0.6.
		Assert.Equal(0.6f, Find<NewGameMAnager>().AllEnemyHealths[0].GetComponent<Image>().fillAmount, 3);
		Play("Level2", "hit:100");
		Assert.Equal("1", Find<NewGameMAnager>().NoofPeopleDeadText.text);
		Assert.True(Shown("Enemy2Bar"));
		Assert.False(Shown("Enemy1Bar"));
		Host.Do("hit:100");
		// 72 frames after the last enemy falls the level is still on. By 78 frames LevelComplete
		// has loaded, so the delay falls between 2.4 and 2.6 s.
		Host.Run(2.4f);
		Assert.Equal("Level2", Scene);
		Assert.Equal(2, Find<NewGameMAnager>().TotalEnemiesDead);
		Host.Run(0.2f);
		Assert.Equal("LevelComplete", Scene);
	}

	[Fact]
	public void PauseStopsTime()
	{
		Play("Level1", "Pause");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Joystick()
	{
		Play("Level1", "drag:100,200");
		// Dragging to (100, 200) against the joystick at (200, 0) pushes fully forward, with
		// InputVector.z at 1 and the knob at y 100. At speed 5 for 3 s the player moves from z 0
		// to z 15.
		Assert.Equal(1, NewTouch.InputVector.z, 3);
		Assert.Equal(100, NewTouch.joystickImage.rectTransform.anchoredPosition.y, 3);
		Assert.Equal(15, GameObject.Find("Player").transform.position.z, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeClicked"));
		Host.Do("drag:300,300");
		// A drag far past the rim still gives a unit vector.
		Assert.Equal(1, NewTouch.InputVector.magnitude, 3);
		Host.Do("up");
		Assert.Equal(0, NewTouch.InputVector.magnitude);
		Host.Do("drag:100,200");
		Host.Do("Escape");
		// Escape in the middle of a drag lets go of the joystick within 3 frames.
		Host.Run(0.1f);
		Assert.Equal(0, NewTouch.InputVector.magnitude);
		Assert.Equal(0, NewTouch.joystickImage.rectTransform.anchoredPosition.y);
	}

	[Fact]
	public void EncounterPausesOnceAndContinueUndoesIt()
	{
		Play("AssistantLevel2", "drag:100,200");
		// The first play of AssistantLevel2 gives the assistant stamina 2 and stops time once the
		// player walks up to it.
		Assert.Equal(2, Find<EnemyController>().StaminaOfTheEnemy);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Continue"));
		Assert.False(Shown("Map"));
		Play("AssistantLevel2", "drag:100,200", "up", "Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Attack") && Shown("Jump") && Shown("Map"));
		Assert.False(Shown("IntroCamera"));
		Assert.False(Shown("Continue"));
	}

	[Fact]
	public void SaveMeRevivesAfterAFinishedVideo()
	{
		// The whole path from the menu: Play, Select, level "1", then a fall. The menu has
		// initialised ads, so the stub video finishes at once and revives the player.
		Play("MenuNew", "Play", "Select", "1", "die", "VideoBtn");
		Assert.Equal(100, PlayerController.Instance.HealthOfThePlayer);
		Assert.False(Shown("SaveMePanel"));
		Assert.Equal(1, Time.timeScale);
		// Closing the save-me panel instead ends the level in LevelFail.
		Play("Level1", "die", "Close");
		Assert.Equal("LevelFail", Scene);
	}

	[Fact]
	public void StoreVideoPaysCoins()
	{
		Play("MenuNew", "Store", "WatchVideo");
		Assert.Equal(500, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void PurchaseWithTooFewCoinsOpensStoreAndKeepsCoins()
	{
		PlayerPrefs.SetInt("TotalScore", 15000);
		Play("CharSel", "Next", "Next", "Purchase");
		Assert.Equal("Store", Scene);
		Assert.Equal(15000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player3Buyed"));
	}

	[Fact]
	public void NextStopsAtFiveAndPrevAtOne()
	{
		Play("CharSel", "Next", "Next", "Next", "Next");
		NEwCharSel select = Find<NEwCharSel>();
		Assert.False(Shown("Next"));
		Assert.Equal(288, select.RotaingObj.transform.rotation.eulerAngles.y, 1);
		select.ButtonActions("Next");
		Assert.Equal(5, select.CountForCharsel);
		Play("CharSel");
		Find<NEwCharSel>().ButtonActions("Prev");
		Assert.Equal(1, Find<NEwCharSel>().CountForCharsel);
	}

	[Fact]
	public void StaminaFollowsSceneAndPlayCount()
	{
		// Each BossLevel play count, with the stamina it must give.
		foreach ((int played, float stamina) in new[] { (0, 2f), (1, 1.5f), (3, 0.5f) })
		{
			PlayerPrefs.SetInt("NoOfTimeBossLevelPlayed", played);
			Play("BossLevel");
			Assert.Equal(stamina, Find<EnemyController>().StaminaOfTheEnemy);
		}
		PlayerPrefs.SetInt("NoOfTimeAssistant3LevelPlayed", 1);
		Play("AssistantLevel3");
		Assert.Equal(0.5f, Find<EnemyController>().StaminaOfTheEnemy);
		PlayerPrefs.SetInt("NoOfTimeAssistant4LevelPlayed", 1);
		Play("AssistantLevel4");
		Assert.Equal(0.5f, Find<EnemyController>().StaminaOfTheEnemy);
	}

	[Fact]
	public void InvokedLoadsWaitForTheirDelayAndNotWhileTimeStops()
	{
		Play("CharSel");
		Host.Do("Select");
		// Select's load is still waiting after 12 frames and has happened by 18.
		Host.Run(0.4f);
		Assert.Equal("CharSel", Scene);
		Host.Run(0.2f);
		Assert.Equal("LevelSelection", Scene);
		Play("CharSel");
		// With timeScale 0, deltaTime is 0, so the invoked load never counts down until time runs
		// again.
		Time.timeScale = 0;
		Host.Do("Back");
		Host.Run(3);
		Assert.Equal("CharSel", Scene);
		Time.timeScale = 1;
		Host.Run(0.6f);
		Assert.Equal("MenuNew", Scene);
	}

	[Fact]
	public void UnreadyAdShowsToastAndGivesNothing()
	{
		// Without the menu the ads are never initialised, so both the store video and the save-me
		// video only show the toast.
		Play("Store", "WatchVideo");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
		Play("Level1", "die", "VideoBtn");
		Assert.Equal(0, PlayerController.Instance.HealthOfThePlayer);
		Assert.True(Shown("SaveMePanel"));
		Assert.Equal(2, Logged("SDK toast: Video is getting ready, please wait"));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundBoolIsOne()
	{
		Play("CharSel", "Next", "Select");
		// SoundBool was never set, which reads as 0, so no sound plays.
		Assert.Equal(0, Logged("Sound:"));
	}

	[Fact]
	public void UnknownButtonChangesNothing()
	{
		Play("CharSel", "Next");
		// A snapshot of the saved prefs after one Next, to prove the unknown input writes nothing.
		string saved = File.ReadAllText("PlayerPrefs.txt");
		Host.Do("Bogus");
		Host.Run(3);
		Assert.Equal(saved, File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal("CharSel", Scene);
		Assert.Equal(2, Find<NEwCharSel>().CountForCharsel);
	}
}
