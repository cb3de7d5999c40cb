// The scripts in src/ on the engine stand-in, in the example's scenes. The stand-in keeps its
// state in statics: one class, so the tests run one at a time, each on a fresh level.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with an empty live list, no
	/// coroutines and a time scale of 1.
	/// </summary>
	public JobTests() => Engine.Reset();

	[Fact]
	public void ParachuteOpensOnSpaceAfterALongFallAndClosesOnLanding()
	{
		var (chute, _, _) = Scene.Level1();
		var walker = chute.player.GetComponent<FPSRigidBodyWalker>();
		var body = chute.player.GetComponent<Rigidbody>();
		// The first frame runs Start on every new behaviour before Update.
		Engine.Step(0.5f);
		walker.grounded = false;
		// At 14 no prompt appears, but at 15 it does, so the threshold lies between the two.
		walker.fallingDistance = 14;
		Engine.Step(0.5f);
		Assert.False(chute.text.enabled);
		walker.fallingDistance = 15;
		Engine.Step(0.5f);
		Assert.True(chute.text.enabled);
		Engine.Step(0.5f, KeyCode.Space);
		Assert.Equal((false, 0f, 3f), (chute.text.enabled, walker.fallDamageMultiplier, body.drag));
		walker.grounded = true;
		Engine.Step(0.5f);
		// On landing the drag drops to 0, while the multiplier stays at 0 and the falling distance
		// keeps its 15.
		Assert.Equal((0f, 0f, 15f), (body.drag, walker.fallDamageMultiplier, walker.fallingDistance));
		Engine.Step(0.5f);
		Assert.Equal(0f, walker.fallDamageMultiplier);
		Engine.Step(0.5f);
		// One second after landing, the multiplier is back to 1 and the falling distance is
		// cleared.
		Assert.Equal((1f, 0f), (walker.fallDamageMultiplier, walker.fallingDistance));
	}

	[Fact]
	public void MoneyEvery30sAndSpectatorsAndFameEveryMinute()
	{
		var (_, fame, _) = Scene.Level1();
		// Starting Start here delays the timers; no money has arrived after the next 30 seconds,
		// and the payout comes with the following half-second frame.
		Engine.Step(1);
		(fame.int_viewer, fame.fl_famous) = (100, 0.2f);
		Engine.Step(30);
		Assert.Equal(0, fame.fl_money);
		Engine.Step(0.5f);
		Assert.Equal("Money: 17.50$", fame.money.text);
		(fame.int_viewer, fame.fl_famous, fame.kills_lastMinute) = (300, 0.1f, 2);
		fame.int_kills = fame.kills_proMinute = 5;
		Engine.Step(30);
		// Famous is spectators / 3500 shown as a percent: 363 / 3500 ≈ 0.103714, so it reads
		// 10.3714285%.
		Assert.Equal(("Spectators: 363", "Famous: 10.3714285%", "Kills: 5"), (fame.viewer.text, fame.famous.text, fame.kills.text));
		// The minute's kills become last minute's count, and this minute's count restarts at 0.
		Assert.Equal((5, 0), (fame.kills_lastMinute, fame.kills_proMinute));
	}

	[Theory]
	[InlineData(300, 0.5f, 4, 1, 273)]    // fewer kills than last minute
	[InlineData(300, 0.5f, 2, 2, 303)]    // the same non-zero count: small bonus
	[InlineData(300, 0.5f, 0, 0, 297)]    // no kills
	[InlineData(11, 0.5f, 0, 0, 10)]      // never below 10
	[InlineData(2500, 0.6f, 0, 1, 3021)]  // divisor 3
	[InlineData(4000, 0.6f, 0, 1, 4621)]  // divisor 4
	[InlineData(8000, 0.6f, 0, 1, 8821)]  // divisor 6
	public void SpectatorRulesOfTheMinute(int viewers, float famous, int lastMinute, int thisMinute, int expected)
	{
		var (_, fame, _) = Scene.Level1();
		Engine.Step(1);
		(fame.int_viewer, fame.fl_famous, fame.kills_lastMinute, fame.kills_proMinute) = (viewers, famous, lastMinute, thisMinute);
		Engine.Step(60.5f);
		// Every row expects fame to be set to the new spectator count divided by 3500.
		Assert.Equal((expected, expected / 3500f), (fame.int_viewer, fame.fl_famous));
	}

	[Fact]
	public void KillBonusPlaysAtTheSpawnerAddsSpectatorsAndRaisesTheThreshold()
	{
		var (_, fame, _) = Scene.Level1();
		var played = fame.ItemSpawner.GetComponent<AudioSource>().played;
		Engine.Step(1);
		(fame.int_viewer, fame.fl_famous, fame.int_kills) = (100, 0.2f, 100);
		Engine.Step(1);
		// Reaching 100 kills plays the bonus sound at the spawner once and adds 40 spectators (100
		// → 140).
		Assert.Equal((fame.bonusyeah, 140), (played.Single(), fame.int_viewer));
		fame.int_kills = 240;
		Engine.Step(1);
		// A second bonus comes only at the higher count of 240: the second sound and 56 more
		// spectators.
		Assert.Equal((2, 196), (played.Count, fame.int_viewer));
	}

	[Fact]
	public void LOpensTheShopSlowedAndClosesIt()
	{
		var (_, fame, _) = Scene.Level1();
		Engine.Step(1);
		Assert.False(fame.BuyMenu.activeSelf);
		Engine.Step(0.1f, KeyCode.L);
		// The shop runs the game at 0.15 speed and frees the cursor.
		Assert.Equal((true, 0.15f, true, CursorLockMode.None), (fame.BuyMenu.activeSelf, Time.timeScale, Cursor.visible, Cursor.lockState));
		Engine.Step(0.1f, KeyCode.L);
		Assert.Equal((false, 1f, false, CursorLockMode.Locked), (fame.BuyMenu.activeSelf, Time.timeScale, Cursor.visible, Cursor.lockState));
	}

	[Fact]
	public void BuyingSpendsMoneyAndSpawnsTheChosenPrefab_TooLittleMoneyBuysNothing()
	{
		var (_, fame, _) = Scene.Level1();
		fame.fl_money = 10;
		fame.SetWeaponTyp("Item"); fame.SetNumber(1); fame.BuyItem(4);
		fame.SetWeaponTyp("Ammo"); fame.SetNumber(0); fame.BuyItem(6);
		fame.BuyItem(1);
		Assert.Equal(0, fame.fl_money);
		// Rifle and PistolAmmo cost 4 and 6 and spend all 10; BuyItem(1) with nothing left spawns
		// nothing.
		Assert.Equal(new[] { "Rifle", "PistolAmmo" }, Scene.AtSpawner());
	}

	[Fact]
	public void PauseMutesAndStops_LDoesNotCloseTheShop_AgainResumesAtShopSpeed()
	{
		var (_, fame, _) = Scene.Level1();
		Engine.Step(1);
		Engine.Step(0.1f, KeyCode.L);
		fame.Pause();
		// Pausing with the shop open stops time completely and mutes every source.
		Assert.Equal((0f, true), (Time.timeScale, fame.pause.enabled));
		Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
		Engine.Step(0.1f, KeyCode.L);
		// L during the pause leaves the shop open.
		Assert.True(fame.BuyMenu.activeSelf);
		fame.Pause();
		Assert.Equal((0.15f, false), (Time.timeScale, fame.pause.enabled));
		Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.False(a.mute));
	}

	[Fact]
	public void PortalLoginReadsIdNameAndToken()
	{
		var (_, portal) = Scene.Menu();
		portal.OnKongregateAPILoaded("7|Ann|tok3n");
		// The login text is id, name and token separated by '|'.
		Assert.Equal((true, 7, "Ann", "tok3n"), (portal.isKongregate, portal.userId, portal.username, portal.gameAuthToken));
	}

	[Fact]
	public void StartGameShowsTheLoadingBarUntilTheLevelIsLoaded()
	{
		var (menu, portal) = Scene.Menu();
		Engine.Step(0.1f);
		menu.StartGame(1);
		Assert.True(menu.LadenStatus.activeSelf);
		foreach (var progress in new[] { 0.25f, 0.5f, 0.75f, 1f })
		{
			Engine.Step(0.1f);
			// Each frame adds 0.25 to the load progress, and the bar's x scale follows it.
			Assert.Equal(progress, menu.progressbarFilled.rectTransform.localScale.x);
		}
		// This fifth frame switches levels and removes the menu, while the portal is kept.
		Engine.Step(0.1f);
		Assert.Empty(Object.FindObjectsOfType<MainMenu>());
		Assert.Same(portal, Object.FindObjectsOfType<KongregateAPI>().Single());
	}

	[Fact]
	public void TipSoundPlaysOnceThenDisablesItself()
	{
		var (_, _, tip) = Scene.Level1();
		Engine.Step(0.1f);
		// Start plays the tip on the first frame; the two-frame check shows the script has turned
		// itself off.
		Engine.Step(0.1f);
		Assert.Equal((tip.tipp, false), (tip.GetComponent<AudioSource>().played.Single(), tip.enabled));
	}

	[Fact]
	public void QuitAndExitAskToQuit_FullscreenSetsFullScreen()
	{
		var (menu, _) = Scene.Menu();
		// Both scenes are built into one level, because nothing is loaded here.
		var (_, fame, _) = Scene.Level1();
		menu.Fullscreen();
		menu.QuitGame();
		Assert.True(Application.quitAsked && Screen.fullScreen);
		// quitAsked is static and survives Reset, so it is cleared before Exit is checked.
		Application.quitAsked = false;
		fame.Exit();
		Assert.True(Application.quitAsked);
	}
}
