/*
 * Checks the menus from a fresh launch: each test calls Game.Start, drives clicks, keys and
 * control settings through Scenes.Do, and asserts on the screen text it returns, on PlayerPrefs,
 * on the music source and on what was written to Game.log. The tests run one at a time and
 * Game.Start deletes PlayerPrefs, so saved values from one test do not reach the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	[Fact]
	public void MusicStartsAtDefaultsIsSetAndSavedAndPausesWithTheGame () {
		Game.Start();
		AudioSource music = AudioManager.SharedObject().GetComponent<AudioSource>();
		// 0.2 for music and 1 for effects are what a first launch must show, as Game.Start deleted
		// every saved preference.
		Assert.Equal(0.2f, Game.Find<MainMenu>().bgmSlider.value);
		Assert.Equal(1f, AudioManager.SharedObject().sfxVolume);
		Assert.True(music.isPlaying);

		Scenes.Do("set Music Volume 0.5");
		Scenes.Do("set Music off");
		Assert.Equal(0.5f, music.volume);
		Assert.False(music.isPlaying);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume_bgm"));
		Assert.Equal(0, PlayerPrefs.GetInt("bgm_isOn"));
		// A ride started with music switched off must leave it silent.
		Game.Ride("Endless");
		Assert.False(music.isPlaying);

		Scenes.Do("click Menu");
		Scenes.Do("set Music on");
		Game.Ride("Endless");
		// The first Escape pauses the ride and must pause the music with it; the second resumes
		// both.
		Scenes.Do("key Escape");
		Assert.False(music.isPlaying);
		Scenes.Do("key Escape");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MainMenuSavesDefaultsOpensTheModesRatesAndQuitsOnBack () {
		Game.Start();
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked"));
		// HasKey is checked as well, since GetInt gives 0 for a missing key too and would pass
		// without the defaults being written.
		Assert.True(new[] { "SpeedIndex", "AccelerationIndex", "SensetivityIndex" }.All(key => PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0));

		// The text Scenes.Do returns is expected to begin with the name of the menu now on screen.
		Assert.StartsWith("menu_game_mode", Scenes.Do("click Play"));
		Assert.StartsWith("menu_main", Scenes.Do("click Back"));
		Assert.Contains("AdsManager.ShowAdmobUnity", Game.log.ToString());
		Scenes.Do("click Rate");
		Scenes.Do("click More Apps");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Game.log.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", Game.log.ToString());

		Scenes.Do("key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void GameModeMenuLocksLevelsAndStartsTheChosenLevelOrEndless () {
		Game.Start();
		// Set after Game.Start, so it replaces the value of 1 written at launch.
		PlayerPrefs.SetInt("unlocked", 2);
		Scenes.Do("click Play");
		string levels = Scenes.Do("click Career");
		Assert.Contains("Level 2: 2", levels);
		Assert.DoesNotContain("Level 3: 3", levels);
		Assert.StartsWith("menu_game_mode", Scenes.Do("click 3"));

		// The first Escape only closes the level list; the second leaves the mode menu.
		Assert.DoesNotContain("Level 1: 1", Scenes.Do("key Escape"));
		Assert.StartsWith("menu_main", Scenes.Do("key Escape"));

		Game.Ride("2");
		Assert.StartsWith("PlayScene", Scenes.Screen());
		Assert.Equal(GameMode.Career, GameManager.gameMode);
		Assert.Equal(2, GameManager.currentLevel);
		Scenes.Do("click Menu");
		Game.Ride("Endless");
		Assert.Equal(GameMode.Endless, GameManager.gameMode);
	}

	[Fact]
	public void StoreSellsUpgradesUpToTheTopAndTheRideAppliesThem () {
		Game.Start();
		VirtualBank.DepositCash(26000);
		for(int i = 0; i < 5; i++) {
			Scenes.Do("click Buy Speed");
		}
		// Four buys reach the top index 4 and the fifth click changes nothing: 26000 − 1500 =
		// 24500 spent in all.
		string screen = Scenes.Do("wait 3");
		Assert.Equal(4, PlayerPrefs.GetInt("SpeedIndex"));
		Assert.Contains("Coins: 1500", screen);
		Assert.Contains("Speed Price: ✓", screen);
		UpgradeLabel label = Object.FindObjectsOfType<UpgradeLabel>().First(upgrade => upgrade.correspondingKey == "SpeedIndex");
		Assert.Same(label.spriteArray[4], label.GetComponent<Image>().sprite);
		UpgradeBar bar = Object.FindObjectsOfType<UpgradeBar>().First(upgrade => upgrade.correspondingKey == "SpeedIndex");
		Assert.InRange(bar.orangeBar.sizeDelta.x, 290, 294);

		// 1500 coins are too few for the first acceleration upgrade, so a notice shows and nothing
		// is bought.
		Assert.Contains("Low Balance: Not enough cash", Scenes.Do("click Buy Acceleration"));
		Assert.Equal(0, PlayerPrefs.GetInt("AccelerationIndex"));
		Assert.DoesNotContain("Low Balance", Scenes.Do("click OK"));

		Engine engine = Game.Ride("Endless").engine;
		// Expected 840, the product 200 × 0.7 × 2 × 3, compared to three decimal places.
		Assert.Equal(200 * 0.7f * 2 * 3, engine.maxSpeed, 3);
		Assert.Equal(0.1f, engine.acceleration);
	}

	[Fact]
	public void ShareSendsTheIntentFromTheMenuAndTheResults () {
		Game.Start();
		Scenes.Do("click Share");
		Game.Ride("Endless");
		Scenes.Do("click Share");
		// Splitting on the intent marker leaves the log text before the first intent at index 0,
		// hence Skip(1); shares[1] is the one sent from the ride.
		string[] shares = Game.log.ToString().Split("android.content.Intent { ").Skip(1).ToArray();
		Assert.Equal(2, shares.Length);
		Assert.Contains("setAction(android.intent.action.SEND) putExtra(android.intent.extra.SUBJECT, ", shares[1]);
		Assert.Contains("putExtra(android.intent.extra.TEXT, ", shares[1]);
		Assert.Contains("download", shares[1]);
		Assert.Contains("setType(text/plain)", shares[1]);
	}
}
