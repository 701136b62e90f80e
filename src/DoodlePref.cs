/*
 * Lazily created singleton that keeps player data in PlayerPrefs. Coins and the on-sale purchase
 * count are loaded once by init and cached, and every change is written straight back. Score and
 * the sound and music toggles are read from and written to PlayerPrefs on each access. On the
 * first run, init also sets a sale deadline two days ahead and stores it as a string.
 */
using UnityEngine;
using System;

public class DoodlePref {
	/// <summary>
	/// One day in DateTime ticks: 86,400 seconds times 10,000,000 ticks per second.
	/// </summary>
	public const long DAY = 864000000000L;

	private static DoodlePref _instance;

	private int userCoins;
	private bool initiliazed;

	public static DoodlePref Instance {
		get {
			if (_instance == null) {
				_instance = new DoodlePref ();
				_instance.init ();
				Debug.Log ("DPreferences initiliazed!");
			}

			return _instance;
		}
	}

	public bool isFirstOpen;

	private long timeOnSale;
	private int OnSaleBuyCount;

	public DoodlePref() {
	}

	public long GetTimeOnSaleLeft () {
		// Dividing ticks by 10,000,000 gives whole seconds; the result turns negative once the
		// deadline has passed.
		long ticksLeft =  (timeOnSale - DateTime.Now.Ticks) / 10000000;
		return ticksLeft;
	}

	public void init() {
		if (initiliazed) {
			return;
		}

		initiliazed = true;

		// firstOpen defaults to 1, so a missing key counts as a first run; the key is then set to
		// 0.
		isFirstOpen = (PlayerPrefs.GetInt ("firstOpen", 1) == 1);

		if (isFirstOpen) {
			timeOnSale = DateTime.Now.Ticks + 2 * DAY;
			PlayerPrefs.SetString ("timeOnSale", timeOnSale.ToString ());
			PlayerPrefs.SetInt ("firstOpen", 0);
		} else {
			// A stored deadline that is missing or cannot be parsed makes Parse throw, which
			// restarts the two-day window from now.
			try{
				timeOnSale = Int64.Parse(PlayerPrefs.GetString("timeOnSale"));
			} catch(Exception e) {
				Debug.Log (e.StackTrace);
				timeOnSale = DateTime.Now.Ticks + 2 * DAY;
				PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
			}
		}

		OnSaleBuyCount = PlayerPrefs.GetInt ("OnSaleBuyCount", 0);
		userCoins = PlayerPrefs.GetInt ("UserCoins", 0);
	}

	public int GetOnSaleBuyCount () {
		if (!initiliazed) {
			init ();
		}
		return OnSaleBuyCount;
	}

	public void SetOnSaleBuyCount (int count) {
		if (!initiliazed) {
			init ();
		}
		OnSaleBuyCount = count;
		PlayerPrefs.SetInt ("OnSaleBuyCount", OnSaleBuyCount);
	}

	public void AddCoins (int coins) {
		if (!initiliazed) {
			init ();
		}

		this.userCoins += coins;
		PlayerPrefs.SetInt("UserCoins", userCoins);
	}

	public int GetUserCoins() {
		if (!initiliazed) {
			init ();
		}

		return this.userCoins;
	}

	public void SaveCoins() {
		if (!initiliazed) {
			init ();
		}

		PlayerPrefs.SetInt ("UserCoins", userCoins);
	}

	private const string MusicOnKey = "MusicOn";
	public bool IsMusicOn {
		get {
			return GetBoolValue(MusicOnKey, true);
		}
		set {
			SetBoolValue(MusicOnKey, value);
		}
	}

	private const string SoundOnKey = "SoundOn";
	public bool IsSoundOn {
		get {
			return GetBoolValue(SoundOnKey, true);
		}
		set {
			SetBoolValue(SoundOnKey, value);
		}
	}

	private const string ScoreKey = "Score";
	public int Score {
		get {
			return PlayerPrefs.GetInt(ScoreKey, 0);
		}
		set {
			PlayerPrefs.SetInt(ScoreKey, value);
		}
	}

	/// <summary>
	/// Booleans are stored as 1 or 0; any other stored integer reads as false.
	/// </summary>
	public static bool GetBoolValue(string key, bool defaultValue = true) {
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBoolValue(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}


}
