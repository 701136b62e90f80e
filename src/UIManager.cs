using UnityEngine;

namespace UIFrame
{
	/// <summary>
	/// Opens and hides the scene's screens on the game's messages and keeps the run's score.
	/// </summary>
	public class UIManager : MSingleton<UIManager>
	{
		// The scene's screens, each known by its class name, which is its UIForm.
		public BaseUI[] uis;

		int currScore;

		BaseUI shownQueue;

		protected override void Awake () {
			base.Awake();
			Messenger.AddListener("Messenger_StartGame", StartGame);
			Messenger.AddListener("Messenger_Revive", Revive);
			Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
			Messenger.AddListener("Messenger_GameFail", GameFail);
			Messenger.AddListener("Messenger_GameSuccess", GameSuccess);
			Messenger.AddListener("Messenger_OpenRateUI", OpenRateUI);
			Messenger.AddListener("Messenger_OpenTransitionUI", OpenTransitionUI);
			Messenger.AddListener("Messenger_HideQueue", HideQueue);
		}

		public int GetCurrScore () {
			return currScore;
		}

		void StartGame () {
			currScore = 0;
			Open(UIForm.GameUI);
		}

		void Revive () {
			Open(UIForm.GameUI);
		}

		void PassPlatform (int continuousCount) {
			// A pass scores 10 for each platform passed in a row so far: 10, 20, 30 and so on in one fall.
			currScore += 10 * (continuousCount + 1);
		}

		void GameFail () {
			SaveBestScore();
			Open(UIForm.DeadUI);
		}

		void GameSuccess () {
			SaveBestScore();
			// A second later, when GameController has passed the level whatever order the listeners
			// run in, and the ball has landed.
			Invoke("OpenSuccessUI", 1f);
		}

		void OpenSuccessUI () {
			Open(UIForm.SuccessUI);
		}

		void OpenRateUI () {
			Open(UIForm.RateUI);
		}

		void OpenTransitionUI () {
			Open(UIForm.TransitionUI);
		}

		void HideQueue () {
			shownQueue.Hide();
			shownQueue = null;
		}

		void SaveBestScore () {
			if (GameController.CurrGameType == GameType.Story) {
				PlayerPrefsManger.SetBestScore_story(currScore);
			} else {
				PlayerPrefsManger.SetBestScore_Endless(currScore);
			}
		}

		void Open (UIForm form) {
			BaseUI ui = null;
			foreach (BaseUI u in uis) {
				if (u.GetType().Name == form.ToString()) ui = u;
			}
			if (ui.uiType == UIType.FullScreen) {
				foreach (BaseUI u in uis) {
					if (u != ui && u.gameObject.activeSelf) u.Hide();
				}
			} else if (ui.uiType == UIType.Queue) {
				shownQueue = ui;
			}
			ui.Init();
		}
	}
}
