/*
 * Checks the title scene that TitleScene builds: first-run defaults in PlayerPrefs, the fade to
 * the shop, the honours wall, the corner buttons and the server switch. Each test starts with
 * Run.New. Run.Restart between builds stands for a relaunch that keeps PlayerPrefs. Taps reach
 * scripts through Engine.Tap by object and method name, and touches through Run.Touch by pixel.
 * The server-switch tests answer the title scene's request from a local HTTP listener.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class TitleTests {
	static string Md5(string s) {
		// Lower-case hex MD5 of the string's UTF-8 bytes, for comparison with the saved checksum.
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}

	[Fact]
	public void FirstRunWritesEachDefaultOnceAndLaterRunsKeepTheSavedValues() {
		Run.New();
		TitleScene.Build();
		string uuid = PlayerPrefs.GetString("uuid");
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, uuid);
		Assert.Equal(Md5(uuid + "CHECKSUM_SALT_PLACEHOLDER"), PlayerPrefs.GetString("checksum"));
		// Keys are zero-padded, PocketFighter01 to PocketFighter27, while SceneStar_ keys are not.
		for (int i = 1; i <= 27; i++) Assert.True(PlayerPrefs.HasKey("PocketFighter" + i.ToString("00")));
		for (int i = 1; i <= 20; i++) Assert.True(PlayerPrefs.HasKey("SceneStar_" + i));
		Assert.Equal(-1, PlayerPrefs.GetInt("ifTeach2"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastPlayerID"));

		// Changed values must survive the second first-run check.
		PlayerPrefs.SetInt("ifTeach2", 3);
		PlayerPrefs.SetInt("SceneStar_4", 2);
		Run.Restart();
		TitleScene.Build();
		Assert.Equal(3, PlayerPrefs.GetInt("ifTeach2"));
		Assert.Equal(2, PlayerPrefs.GetInt("SceneStar_4"));
		Assert.Equal(uuid, PlayerPrefs.GetString("uuid"));
	}

	[Fact]
	public void LoadShopFadesShowsTheLoadingPictureAndLoadsTheShopScene() {
		Run.New();
		TitleScene.Build();
		BeginSceneLoad fade = GameObject.Find("FadePlane").GetComponent<BeginSceneLoad>();
		GameObject loading = fade.loading, pic = fade.pic, quit = fade.chaohao;
		// Tapped during the opening fade.
		Engine.Frame();
		Engine.Tap("FadePlane", "LoadShop");
		// Up to 60 frames for the fade to finish and the shop, level 1, to load.
		for (int i = 0; i < 60 && Application.loadedLevel == 0; i++) Engine.Frame();
		Assert.True(loading.active);
		Assert.True(pic.active);
		// chaohao stays hidden while loading.
		Assert.False(quit.active);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("shop", Application.loadedLevelName);
	}

	[Fact]
	public void HonoursWallMovesTheCameraAndShowsTitlesAndRequirements() {
		Run.New();
		PlayerPrefs.SetInt("PocketFighter05", 1);
		// The shop stores 1 for the money achievement.
		PlayerPrefs.SetInt("PocketFighter15", 1);
		// Markers sit 3 apart in x from 100: the fifth is at x 112 and the sixth at 115.
		Vector3 marker5 = new Vector3(100 + 4 * 3, 10, 14), marker6 = new Vector3(100 + 5 * 3, 10, 14);
		TitleScene.Build();
		// An earned title, PocketFighter05 set to 1, puts its marker 2 further in z; an unearned
		// one stays put.
		Assert.Equal(marker5 + new Vector3(0, 0, 2), GameObject.Find("wenhao5").transform.position);
		Assert.Equal(marker6, GameObject.Find("wenhao6").transform.position);
		Assert.Equal(new Vector3(100 + 5 * 3, 7, 16), GameObject.Find("wenhao15").transform.position);

		Transform camera = GameObject.Find("Main Camera").transform;
		// Twenty frames are enough for the camera to reach each end point exactly.
		Engine.Tap("BeginControl", "ToHonu");
		Engine.Run(20);
		Assert.Equal(new Vector3(118.5f, 1, -63.6f), camera.position);
		Engine.Tap("BeginControl", "ToMain");
		Engine.Run(20);
		Assert.Equal(new Vector3(0, 1, -63.6f), camera.position);

		// Tapping an earned icon shows its title in name1 and moves d5 to z -2.2; an unearned
		// one's requirement fills name2 and name3, and d5 goes to z -0.4.
		Engine.Tap("BeginControl", "TapIcon", GameObject.Find("x5"));
		Assert.Equal("God father", GameObject.Find("name1").GetComponent<SpriteText>().Text);
		Assert.Equal(new Vector3(-0.2f, 0.8f, -2.2f), GameObject.Find("d5").transform.localPosition);
		Engine.Tap("BeginControl", "TapIcon", GameObject.Find("wenhao12"));
		string requirement = GameObject.Find("name2").GetComponent<SpriteText>().Text + GameObject.Find("name3").GetComponent<SpriteText>().Text;
		Assert.StartsWith("Hold ", requirement);
		Assert.Equal(new Vector3(-0.2f, 0.8f, -0.4f), GameObject.Find("d5").transform.localPosition);
		Engine.Tap("BeginControl", "TapIcon", GameObject.Find("x5"));
		// Going back to an earned icon clears name3.
		Assert.Equal("", GameObject.Find("name3").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void TitleButtonsQuitRateAndAskForMoreGames() {
		Run.New();
		TitleScene.Build();
		Engine.Frame();
		// The session-start call is made by the first frame.
		Assert.Contains("Flurry.onStartSession YOUR_FLURRY_API_KEY", Services.calls);
		Run.Touch(100, 70);
		Assert.NotEmpty(Application.openedURLs);
		// The touch spans two frames, down then up, and opens the page once.
		Assert.Single(Application.openedURLs);
		Assert.All(Application.openedURLs, url => Assert.StartsWith("http://play.google.com/store/apps/", url));
		Run.Touch(850, 70);
		Assert.Contains("PlayHaven.ContentRequest more_gams", Services.calls);
		// One touch makes the more-games request exactly once.
		Assert.Single(Services.calls, c => c == "PlayHaven.ContentRequest more_gams");
		Assert.False(Application.quitRequested);
		// The touch at (900, 600), near the top right, asks to quit.
		Run.Touch(900, 600);
		Assert.True(Application.quitRequested);
	}

	// The server's reply, fetched from a listener on this machine that the setting points the code's address at.
	static string Lemeng(string reply) {
		Run.New();
		using (HttpListener server = new HttpListener()) {
			// The port is picked from 20000 to 39999, so that runs are unlikely to clash.
			int port = 20000 + new System.Random().Next(20000);
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			// Answers one request only, writing the reply as the body.
			server.BeginGetContext(r => {
				HttpListenerContext c = server.EndGetContext(r);
				byte[] body = Encoding.UTF8.GetBytes(reply);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}, null);
			// Points the address the title scene requests at this listener.
			WWW.servers["203.0.113.10"] = "127.0.0.1:" + port;
			try {
				TitleScene.Build();
				// The reply arrives on another thread, so each frame is followed by a 10 ms sleep,
				// up to 100 times.
				for (int i = 0; i < 100 && !PlayerPrefs.HasKey("lemeng"); i++) { Engine.Frame(); Thread.Sleep(10); }
			} finally {
				// Cleared in finally, so the redirect never reaches other tests.
				WWW.servers.Clear();
			}
		}
		// null means nothing was saved.
		return PlayerPrefs.HasKey("lemeng") ? PlayerPrefs.GetString("lemeng") : null;
	}

	[Fact]
	public void ServerSwitchSavesTheFirstFieldOfTheReply() {
		// Only the first comma-separated field is saved.
		Assert.Equal("1", Lemeng("1,ad1,ad2"));
	}

	[Fact]
	public void ServerSwitchSavesNothingForAnEmptyReplyOrAnUnreachedServer() {
		Assert.Null(Lemeng(""));
		// With no redirect set, nothing is saved five frames in.
		Run.New();
		TitleScene.Build();
		Engine.Run(5);
		Assert.False(PlayerPrefs.HasKey("lemeng"));
	}
}
