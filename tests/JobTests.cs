/*
 * Drives the host with scripted commands and checks both the printed output and the state that the
 * engine and GameManager.me hold after the run. Each Play points persistentDataPath at a fresh or
 * given temporary folder, so a test sees only the progress it saved itself; Saved prepares such a
 * folder with a given amount of money and an attack level for the first car. Assertions made after
 * Play read the last run's objects, which stay in place until the next Run clears them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the host on its own progress folder and runs the jobs through its commands.
public class JobTests {
	/// <summary>
	/// Debug.Log writes to standard error, so silencing it keeps log lines out of the test output.
	/// </summary>
	static JobTests(){ Console.SetError(TextWriter.Null); }

	static string Play(string dir, string commands){
		Application.persistentDataPath = dir;
		StringWriter o = new StringWriter();
		Program.Run(new StringReader(commands), o);
		return o.ToString();
	}

	static string Dir(){ return Directory.CreateTempSubdirectory().FullName; }

	// Saved progress as a past game would leave it.
	static string Saved(int money, int atk){
		string dir = Dir();
		// An empty run creates GameManager.me with its three cars, so its fields can be set and
		// saved.
		Play(dir, "");
		GameManager.me.money = money;
		GameManager.me.car[0].atk = atk;
		GameManager.me.saveProgress();
		return dir;
	}

	static GameObject Get(string name){ return GameObject.Find(name); }

	[Fact]
	public void LevelMapPagesAndStartsALevel(){
		string o = Play(Dir(), "wait 1\nswipe Left\nshow\ntouch droite\nshow\ntouch 25\nwait 1\ntouch 25\nshow\n");
		// The test expects a page step of 10 units: one swipe moves the camera to x = 10, then
		// droite moves it to x = 20.
		Assert.Contains("camera: (10, 0, 0)", o);
		Assert.Contains("camera: (20, 0, 0)", o);
		Assert.Equal(25, GameManager.me.inlevel);
		Assert.Equal("city", Application.loadedLevelName);
	}

	[Fact]
	public void LevelMapArrowsHideAtTheEnds(){
		Play(Dir(), "wait 1\n");
		Assert.Null(Get("gauche"));
		Assert.NotNull(Get("droite"));
		// Nine swipes reach x = 90, the last page, where droite is hidden and touching it finds
		// nothing.
		string o = Play(Dir(), "wait 1\n" + string.Concat(Enumerable.Repeat("swipe Left\n", 9)) + "show\ntouch droite\n");
		Assert.Contains("camera: (90, 0, 0)", o);
		Assert.Contains("no such object: droite", o);
		Assert.NotNull(Get("gauche"));
	}

	[Fact]
	public void LevelButtonsOpenAfterABest(){
		string dir = Dir();
		// Level 1 is played to the end so lvl[1] holds a best and level 2 opens, while level 3
		// stays locked.
		Play(dir, "wait 1\ntouch 1\nwait 4\nbonus\nfinish\nwait 4\n");
		int best = GameManager.me.lvl[1];
		string o = Play(dir, "wait 1\nshow\nshow 1\nshow 3\n");
		Assert.Contains("\n1: 1\n", o);
		Assert.Contains("\n2: 2\n", o);
		// Level 3's button text is empty, not missing.
		Assert.Contains("\n3: \n", o);
		Assert.Contains("score: " + best + "\n", o);
		Assert.Contains("child cadena: active True", o.Substring(o.IndexOf("3: active")));
		Assert.False(Get("3").GetComponent<bouton>().enabled);
		Assert.True(Get("2").GetComponent<bouton>().enabled);
	}

	[Fact]
	public void CarShopBuysACar(){
		string o = Play(Saved(25000, 0), "load Garage\nwait 1\nshow 11\ntouch droite\ntouch Buy\ntouch Buy\nshow\n");
		Assert.Contains("child Locked: active False", o);
		Assert.Contains("child A_LevelText: active True, text 11", o);
		// 25000 minus car1's price of 10000 leaves 15000, so the second Buy costs nothing more.
		Assert.Contains("money: 15000\n", o);
		Assert.Equal(1, GameManager.me.incar);
		Assert.NotNull(Get("car1(Clone)"));
		Assert.Null(Get("car0(Clone)"));
	}

	[Fact]
	public void CarShopShowsBuyAgainAfterPagingBack(){
		string o = Play(Saved(5000, 0), "load Garage\nwait 1\ntouch droite\nshow\ntouch gauche\n");
		Assert.Contains("camera: (90, 0, 0)", o);
		Assert.NotNull(Get("Buy"));
	}

	[Fact]
	public void UpgradesCostMoreEachLevel(){
		string o = Play(Saved(10700, 0), "load CarSelect\nwait 1\ntouch 0\ntouch 0\nshow\ntouch droite\ntouch buy\ntouch buy\ntouch droite\ntouch buy\ntouch readybt\nshow\n");
		// The two attack upgrades on car0 take 300 of 10700, leaving 10400; buying car1 then takes
		// its 10000.
		Assert.Contains("cash: 10400$", o);
		Assert.Contains("info0: IIII", o);
		Assert.Contains("level: Menu", o);
		Assert.Equal(2, GameManager.me.car[0].atk);
		Assert.True(GameManager.me.car[1].igot);
		Assert.False(GameManager.me.car[2].igot);
		Assert.Equal(10400 - GameManager.me.car[1].cost, GameManager.me.money);
	}

	[Fact]
	public void UpgradesStopAtTheCapAndWithoutMoney(){
		// Attack 8 is at the cap and 50 is below the price, so neither touch changes anything.
		Play(Saved(1000, 8), "load CarSelect\nwait 1\ntouch 0\n");
		Assert.Equal(1000, GameManager.me.money);
		Assert.Equal(8, GameManager.me.car[0].atk);
		Play(Saved(50, 0), "load CarSelect\nwait 1\ntouch 1\n");
		Assert.Equal(50, GameManager.me.money);
		Assert.Equal(0, GameManager.me.car[0].def);
	}

	[Fact]
	public void RacePlacesTheCarsAndDrives(){
		string o = Play(Dir(), "load city\nwait 1\nshow controls\nwait 3\nhold haut 0.1\nhold gauche 0.1\nshow\n");
		// One second in, the three-second countdown has not passed, so the controls are still
		// hidden.
		Assert.Contains("controls: active False", o);
		Assert.Contains("score: 0", o);
		Assert.Equal(4, Get("IRDSWPManager").GetComponent<IRDSPlaceCars>().cars.Count);
		IRDSCarControllInput input = easy.me.input;
		Assert.True(input.GetComponent<vehicule>().player);
		Assert.True(input.startEngine);
		Assert.Equal(1f, input.throttle);
		// haut gives full throttle and gauche gives steer -1.
		Assert.Equal(-1f, input.steer);
		Assert.NotNull(GameObject.Find(input.name + "/perso0(Clone)"));
		Assert.True(Get("controls").activeSelf);
	}

	[Fact]
	public void BonusArmsTheBoost(){
		Play(Dir(), "load city\nwait 4\nbonus\nhold boost 0.1\nwait 2.5\n");
		// One bonus puts the score between 100 and 249.
		Assert.InRange(easy.me.score, 100, 249);
		Assert.True(easy.me.input.activateNitro);
		Assert.False(easy.me.bt_boost.visible || easy.me.bt_boost.activated);
		// Nitro is still on 2.5 s after the boost and off by 3.5 s.
		Play(Dir(), "load city\nwait 4\nbonus\nhold boost 0.1\nwait 3.5\n");
		Assert.False(easy.me.input.activateNitro);
	}

	[Fact]
	public void RaceEndSavesAndOffersRetryAndEnd(){
		string dir = Dir();
		string o = Play(dir, "wait 1\ntouch 7\nwait 4\nbonus\nfinish\nwait 4\nshow\nhold end 0.1\nshow\n");
		int score = GameManager.me.lvl[7];
		Assert.InRange(score, 100, 249);
		Assert.Contains("final: final score \n" + score + "\nbest:0", o);
		Assert.Contains("money: " + score, o);
		Assert.True(File.Exists(Path.Combine(dir, "progress.xml")));
		Assert.Equal("Menu", Application.loadedLevelName);
		Play(dir, "load city\nwait 4\nfinish\nwait 4\nhold retry 0.1\nwait 1\n");
		Assert.Equal("city", Application.loadedLevelName);
		Assert.False(easy.me.active_end);
	}

	[Fact]
	public void RaceEndsOnlyAfterTwoSecondsInTheAir(){
		// 1.5 s off the ground leaves the end menu hidden, while 2.2 s brings it up.
		Play(Dir(), "load city\nwait 4\nair 1.5\nwait 4\n");
		Assert.Null(Get("menu_end"));
		Play(Dir(), "load city\nwait 4\nair 2.2\nwait 4\n");
		Assert.NotNull(Get("menu_end"));
	}

	[Fact]
	public void RaceEndRunsOnceAndRetryWaitsForIt(){
		string dir = Dir();
		// Retry is held two seconds after the finish, and money must still equal the score
		// afterwards.
		Play(dir, "load city\nwait 4\nbonus\nwait 58.5\nfinish\nwait 2\nhold retry 0.1\nwait 3\n");
		Assert.Equal(easy.me.score, GameManager.me.money);
		Assert.True(easy.me.active_end);
		Assert.Equal("city", Application.loadedLevelName);
	}

	[Fact]
	public void FinishArrowTurnsLevelTowardsTheFinish(){
		Play(Dir(), "load city\nwait 0.1\n");
		Vector3 f = Get("arrow").transform.forward;
		Assert.Equal(0f, f.y);
		// The arrow is at the origin and the finish at (40, 0, 100), so forward x over z is 40 /
		// 100 = 0.4.
		Assert.Equal(0.4f, f.x / f.z, 3);
	}

	[Fact]
	public void ProgressOutlivesTheProgram(){
		string dir = Saved(1234, 5);
		// These values are set after the first save and saved again, so the later run must read
		// them back.
		GameManager.me.lvl[9] = 77;
		GameManager.me.car[2].igot = true;
		GameManager.me.saveProgress();
		Play(dir, "");
		Assert.Equal(1234, GameManager.me.money);
		Assert.Equal(77, GameManager.me.lvl[9]);
		Assert.Equal(5, GameManager.me.car[0].atk);
		Assert.True(GameManager.me.car[2].igot);
	}
}
