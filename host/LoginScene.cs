using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		// ---------- the login ----------

		/// The login screen: title, background, the login buttons, the waiting overlay and the popups,
		/// and the objects that later scenes reach through a shared instance or that stay across loads.
		static void Login()
		{
			MainCamera();
			GameObject background = Obj("background", 0, 0, 10);
			background.AddComponent<MeshRenderer>();
			GameObject title = SpriteObj("title", 0, 3.3f, 0, 512, 128);

			// The waiting overlay and the error text: Login.Start hides the overlay.
			GameObject curtain = SpriteObj("curtain", 0, 0, -1, 256, 256);
			curtain.SetActive(false);
			GameObject loop = SpriteObj("loop", 0, 0, -2, 128, 128);
			GameObject processText = TextObj("login_process_text", 0, 1, -2, "");
			GameObject errorMsg = TextObj("loginErrorMsg", 0, -4.5f, -1, "");
			errorMsg.SetActive(false);
			GameObject doubleSix = SpriteObj("DoubleSix", 0, -1.6f, -2, 256, 128);
			doubleSix.SetActive(false);

			var login = Obj("Login", 0, 0).AddComponent<Login>();
			GameObject fbLogin = SpriteObj("FBLogin", 0, 0.8f, 0, 320, 80);
			GameObject guestLogin = SpriteObj("GuestLogin", 0, -0.3f, 0, 320, 80);
			login.facebookLoginButton = fbLogin;
			login.FbLoginButton = fbLogin;
			login.guestLoginButton = guestLogin;
			login.title = title;
			login.background = background;
			login.curtain = curtain;
			login.loop = loop;
			login.login_process_text = processText;
			login.loginText = processText.GetComponent<TextMesh>();
			login.loginErrorMsg = errorMsg.GetComponent<TextMesh>();
			login.loginErrorMsgGameObject = errorMsg;
			login.DoubleSix = doubleSix;

			var fb = fbLogin.AddComponent<FBLogin>();
			fb.DoubleSix = doubleSix;
			fb.loginScript = login;
			var guest = guestLogin.AddComponent<GuestLogin>();
			guest.DoubleSix = doubleSix;
			guest.loginScript = login;
			var fbWith = SpriteObj("LoginWithFacebookButton", -2, -3.6f, 0, 300, 70).AddComponent<LoginWithFacebookButton>();
			fbWith.sceneCurtain = curtain;
			fbWith.loginScript = login;
			SpriteObj("Fb_loginButtonScript", 2, -3.6f, 0, 300, 70).AddComponent<Fb_loginButtonScript>().fb_loginScript = login;
			var ok = SpriteObj("login_okbutton", -2, -2.5f, 0, 300, 70).AddComponent<login_okbutton>();
			ok.loginScript = login;
			ok.curtain = curtain;
			SpriteObj("RegisterButton", 2, -2.5f, 0, 300, 70).AddComponent<RegisterButton>().curtain = curtain;

			// The popups start hidden: the connection check and the version check show them.
			GameObject connection = SpriteObj("ConnectionPopup", 0, 0, -3, 600, 400);
			var tryAgain = SpriteObj("TryAgainConnection", 0, -1, -0.1f, 200, 80, connection).AddComponent<TryAgainConnection>();
			tryAgain.ConnectionNotice = TextObj("ConnectionNotice", 0, 0.6f, -0.1f, "", connection).GetComponent<TextMesh>();
			tryAgain.loginScript = login;
			connection.SetActive(false);
			login.ConnectionPopup = connection;

			GameObject update = SpriteObj("UpdateAppPopup", 0, 0, -3, 600, 400);
			var updateApp = SpriteObj("UpdateApp", 0, -1, -0.1f, 200, 80, update).AddComponent<UpdateAppScript>();
			updateApp.UpdateAppNotice = TextObj("UpdateAppNotice", 0, 0.6f, -0.1f, "", update).GetComponent<TextMesh>();
			update.SetActive(false);
			login.UpdateAppPopup = update;

			// Nothing in the code sets GameServer.network_lost_showing, so the network notice stays hidden.
			GameObject network = SpriteObj("NetworkLostPopup", 0, 0, -3, 600, 400);
			SpriteObj("Login_network_okbutton", -1.2f, -1, -0.1f, 200, 80, network).AddComponent<Login_network_okbutton>().loginScript = login;
			SpriteObj("LoginFB_network_okbutton", 1.2f, -1, -0.1f, 200, 80, network).AddComponent<LoginFB_network_okbutton>().loginScript = login;
			network.SetActive(false);

			// This scene's own helpers: each new one takes over the shared instance from the last scene's.
			Obj("MenuSoundScript", 0, 0).AddComponent<MenuSoundScript>();
			GameObject tracker = Obj("AnalyticTracker", 0, 0);
			tracker.AddComponent<AnalyticTracker>().analytic = tracker.AddComponent<GoogleAnalyticsV3>();
			Obj("OneSignalPushScript", 0, 0).AddComponent<OneSignalPushScript>();

			// Kept across loads (ParseCloudScript only on the web player): made once, as the scripts
			// that keep themselves do not all check for a copy.
			Once<ParseCloudScript>();
			Once<GameServer>();
			if (GameObject.Find("ThemeManager") == null)
				Themes();
			Once<InvitableFriends>();
			Once<GoogleMobileAdsDemoScript>();
			Once<GameBGMusic>();
			Once<HtmlPlayerPref>();
			Once<LocalParseObject>();
		}

		/// The three themes' tile sprites (28 faces in getPasaSprite's order, then the back), seat
		/// colours, vault text colours and opponent names; the default theme is the current one.
		static void Themes()
		{
			var t = Obj("ThemeManager", 0, 0).AddComponent<ThemeManager>();
			t.normalPasaTheme = Tiles("normal");
			t.hollywoodPasaTheme = Tiles("hollywood");
			t.bollywoodPasaTheme = Tiles("bollywood");
			t.normalPlayerTheme = Colors(new Color(0.2f, 0.4f, 1), new Color(1, 0.2f, 0.2f), new Color(0.2f, 0.8f, 0.2f), new Color(1, 0.8f, 0));
			t.hollywoodPlayerTheme = Colors(new Color(1, 0.8f, 0), new Color(0.8f, 0, 0), new Color(0.6f, 0.2f, 0.8f), new Color(0, 0.7f, 0.7f));
			t.bollywoodPlayerTheme = Colors(new Color(1, 0.4f, 0), new Color(0.9f, 0, 0.5f), new Color(1, 0.8f, 0), new Color(0, 0.6f, 0.3f));
			t.normalVaultText = Colors(Color.white, Color.white, Color.white, Color.white);
			t.hollywoodVaultText = Colors(Color.black, Color.black, Color.black, Color.black);
			t.bollywoodVaultText = Colors(Color.white, Color.white, Color.white, Color.white);
			t.ordinaryStars = new[] { "Ana", "Ben", "Carla", "Dev", "Eli", "Fay", "Gus", "Hana" };
			t.HollywoodStars = new[] { "Screen Star 1", "Screen Star 2", "Screen Star 3", "Screen Star 4", "Screen Star 5", "Screen Star 6" };
			t.BollywoodStars = new[] { "Film Star 1", "Film Star 2", "Film Star 3", "Film Star 4", "Film Star 5", "Film Star 6" };
		}

		static Color[] Colors(params Color[] seats) { return seats; }

		static Sprite[] Tiles(string theme)
		{
			var tiles = new Sprite[29];
			for (int high = 0, i = 0; high <= 6; high++)
				for (int low = 0; low <= high; low++)
					tiles[i++] = new Sprite(theme + "_" + high + low, 64, 128);
			tiles[28] = new Sprite(theme + "_back", 64, 128);
			return tiles;
		}
	}
}
