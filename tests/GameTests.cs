/*
 * Each test gets a new class instance, so every test sends console output to its own StringWriter
 * and rebuilds both scenes through Game.Start. Shows then checks the State summary together with
 * everything printed. Test parallelization is switched off for the assembly because Game and
 * Engine keep all their state in static fields.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game as the example joins it, and reads what the example shows or prints.
public class GameTests {

	StringWriter printed = new();
	GameManager m => Game.manager;
	/// <summary>
	/// This is the value GameManager puts into the score text Animator's makeBig float.
	/// </summary>
	float MakeBig => m.scoreText.GetComponent<Animator>().GetFloat("makeBig");
	/// <summary>
	/// The trailing bar makes each constant match the whole list of shown elements, not just its
	/// first part.
	/// </summary>
	const string Menu = "shown: play leaderboard achievements restart logo |", Over = "shown: leaderboard achievements restart score |";

	public GameTests () {
		System.Console.SetOut(printed);
		Game.Start();
	}

	void Shows (string text) => Assert.Contains(text, Game.State() + printed);

	[Fact]
	public void StartMenuShowsUntilPlayAndNotAfterGameOver () {
		Shows(Menu);
		Game.Command("play");
		Shows("shown: score |");
		m.StartMenu(true);
		Shows(Menu);
		Game.Command("play");
		Game.Command("hit");
		m.StartMenu(true);
		Shows(Over);
	}

	[Fact]
	public void HazardOrFrontEndsTheGameOnlyInPlay () {
		// Before play is pressed, a hit changes nothing and plays no death sound.
		Game.Command("hit");
		Shows(Menu);
		Assert.DoesNotContain("death", printed.ToString());
		foreach (var kill in new[] { "hit", "crash" }) {
			Game.Start();
			Game.Command("play");
			// These collider pairs are the wrong way round and must not end the game.
			Game.hazard.gameObject.SendMessage("OnTriggerEnter2D", Game.floor);
			Game.front.gameObject.SendMessage("OnTriggerEnter2D", Game.player.GetComponent<Collider2D>());
			Assert.False(m.gameOver);
			// The printed text is cleared so that each round checks its own death sound.
			printed.GetStringBuilder().Clear();
			Game.Command(kill);
			Shows(Over);
			Shows("Sound: death");
			Assert.Equal(1, MakeBig);
		}
		m.GameOverMenu(false);
		Assert.Equal(0, MakeBig);
	}

	[Fact]
	public void AddScoreIsShownWithItsSound () {
		Game.Command("play");
		m.AddScore(5);
		m.AddScore(2);
		// One frame passes so the score text can show the sum, 5 + 2.
		Game.Command("wait 0.02");
		Shows("score text 7 |");
		Shows("Sound: score");
	}

	[Fact]
	public void RestartLoadsAFreshLevelAndEvenRetriesShowAnAd () {
		var (old, kept) = (m, Engine.objects.Find(o => o.name == "music"));
		Game.Command("restart");
		Shows("Ad: init example-app-id");
		Assert.DoesNotContain(old.gameObject, Engine.objects);
		Assert.Contains(kept, Engine.objects);
		Shows(Menu);
		// The first restart brings retries to 2 and shows the interstitial, while the next one
		// reaches 3 and shows none.
		Shows("retries 2");
		Shows("Intersitial at ItemStore");
		printed.GetStringBuilder().Clear();
		Game.Command("restart");
		Shows("retries 3");
		Assert.DoesNotContain("Intersitial", printed.ToString());
	}

	[Fact]
	public void EscapeAtAMenuShowsAPromptThatFadesAndQuitsWhileShown () {
		Game.Command("play");
		Game.Command("esc");
		Shows("shown: score |");
		Game.Command("hit");
		Game.Command("esc");
		Shows("score quit-prompt | score text 0 | prompt alpha 1.00");
		Assert.True(m.buttonText.enabled && m.buttonText.color.a == 1);
		// The 95 frames of wait 1.9 leave the prompt fully opaque. Another 0.2 seconds finds it
		// partly faded, and after 2 more it is hidden and the game-over menu is back.
		Game.Command("wait 1.9");
		Shows("prompt alpha 1.00");
		Game.Command("wait 0.2");
		Assert.InRange(m.buttonText.color.a, 0.1f, 0.9f);
		Game.Command("wait 2");
		Shows(Over);
		Assert.False(m.buttonText.enabled);
		// Once the prompt is gone, the first escape only brings it back, and the second one,
		// pressed while it is shown, quits.
		Game.Command("esc");
		Assert.False(Application.quit);
		Game.Command("esc");
		Assert.True(Application.quit);
		Shows("Quitting!");
	}

	[Fact]
	public void CameraFollowsUnFollowsAndShakes () {
		var camera = Game.cameraScript;
		Game.player.transform.position = new Vector3(10, 5, 0);
		Game.Command("play");
		// With the player at 10,5,0, one frame puts the camera at 13,1,-10.
		Shows("camera 13,1,-10 |");
		camera.UnFollow();
		Game.player.transform.position = new Vector3(20, 5, 0);
		Game.Command("play");
		Shows("camera 13,1,-10 |");
		// Halfway through a half-second shake of amplitude 1, the camera stays within one unit of
		// 13,1. When the shake has ended, it stands at 23,1,-10, behind the player at 20.
		camera.ScreenShake(new Vector3(1, 1, 0), 0.5f);
		Game.Command("wait 0.2");
		Assert.InRange(camera.transform.position.x, 12, 14);
		Assert.InRange(camera.transform.position.y, 0, 2);
		Game.Command("wait 0.4");
		Shows("camera 23,1,-10 |");
		camera.target = null;
		Game.Command("play");
		Shows("Error: There is no target attached to this script!");
	}

	[Fact]
	public void DustGoesTheFrameAfterKillOrAfterASecond () {
		// These are added after Build, so AddComponent wakes them at once.
		var dust = new GameObject("dust").AddComponent<Dust>();
		var late = new GameObject("late").AddComponent<Dust>();
		// This first frame runs Start on both Dust components.
		Engine.Frame();
		dust.kill = true;
		Engine.Frame();
		Assert.DoesNotContain(dust.gameObject, Engine.objects);
		Assert.Contains(late.gameObject, Engine.objects);
		// One second is 50 frames at 0.02 seconds each.
		Game.Command("wait 1");
		Assert.DoesNotContain(late.gameObject, Engine.objects);
	}
}
