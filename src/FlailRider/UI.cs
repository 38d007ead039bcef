/*
 * Drives the canvas from GameManager's state: each frame Update writes the rounded time, spins the
 * menu logo while allowed and counts down the feedback text. Spin, flash and feedback times
 * advance only while the game is unpaused, so a pause freezes them midway. After startup or a
 * reset, ScaleTransitionDown shrinks the transition image and only then shows the menu. The
 * round's end is shown through HideInGameUIElements and DisplayEndReason, which are coroutines for
 * the caller to run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SmartLocalization;

namespace FlailRider {
	/// <summary>
	/// The canvas: menu, in-game texts, speed bar, feedback, pause menu and the round's end.
	/// </summary>
	public class UI : MonoBehaviour {
		private static UI instance;

		[Header("Menu")]
		public GameObject menuPanel;
		public Transform frLogoFlail;
		public bool frLogoFlailCanRotate;
		public float logoFlailDegreesPerSecond = 180f;

		[Header("In Game")]
		public GameObject inGamePanel;
		public Text textScore;
		public Text textTime;
		public RectTransform textTimeRect;
		public Text textCoins;
		public Transform coinIcon;
		public Text textPercentDestroyed;
		public Image pauseBtnImage;
		public GameObject speedBar;
		public Image imgSpeedBar;
		public Text textFeedback;

		[Header("Pause Menu")]
		public GameObject pauseMenu;
		public Image imgFlailTiledBG;

		[Header("Round End")]
		public GameObject roundEndPanel;
		public EndReasonText endReasonText;
		public Text textRoundEndScore;
		public Text textRoundEndTopScore;
		public Text textRoundEndVehicleClass;

		[Header("Transitions")]
		public Image imgFlash;
		public Image imgTransition;
		public float transitionDuration = 0.5f;

		private GameManager game;
		private float feedbackTimeLeft;

		void Awake() {
			game = GameManager.Instance;
		}

		void Update() {
			// The time is written every frame, in a round and out of one.
			UpdateTime(game.time);
			if (frLogoFlailCanRotate) {
				frLogoFlail.Rotate(0, 0, logoFlailDegreesPerSecond * Time.deltaTime, Space.Self);
			}
			// A newer feedback restarts the second, so an older one does not hide it early.
			if (feedbackTimeLeft > 0 && !game.Paused) {
				feedbackTimeLeft -= Time.deltaTime;
				textFeedback.enabled = feedbackTimeLeft > 0;
			}
		}

		public void UpdateScore(int score) {
			textScore.text = score.ToString();
		}

		public void UpdateTime(float time) {
			// Mathf.Round sends halves to the even number, so 2.5 shows "2" and 3.5 shows "4".
			textTime.text = Mathf.Round(time).ToString();
		}

		public void UpdatePercentDestroyed(float percent) {
			textPercentDestroyed.text = Mathf.Round(percent) + "%";
		}

		public void SpinCoin() {
			textCoins.text = Player.Instance.coins.ToString();
			StartCoroutine(SpinCoinOnce(0.5f));
		}

		private IEnumerator SpinCoinOnce(float duration) {
			float elapsedTime = 0;
			while (elapsedTime < duration) {
				if (!game.Paused) {
					// Clamping the last step makes the turns add up to exactly 360 degrees: at 30
					// frames a second, 0.5 s is 15 steps of 24 degrees.
					float step = Mathf.Min(Time.deltaTime, duration - elapsedTime);
					elapsedTime += step;
					coinIcon.Rotate(0, 360f * step / duration, 0, Space.Self);
				}
				yield return null;
			}
		}

		public void FlashScreenCollectable(float duration) {
			StartCoroutine(Flash(duration));
		}

		/// <summary>
		/// Counts the flash's time only while the game is unpaused.
		/// </summary>
		private IEnumerator Flash(float duration) {
			imgFlash.enabled = true;
			float elapsedTime = 0;
			while (elapsedTime < duration) {
				if (!game.Paused) {
					elapsedTime += Time.deltaTime;
				}
				yield return null;
			}
			imgFlash.enabled = false;
		}

		public void TimeFeedback(string key, Vector3 scale) {
			textFeedback.text = LanguageManager.Instance.GetTextValue(key);
			textFeedback.transform.localScale = scale;
			textFeedback.enabled = true;
			// One second of unpaused time, counted down in Update.
			feedbackTimeLeft = 1f;
		}

		public void AnimateTimeText() {
			PingPongTransform pingPong = textTimeRect.GetComponent<PingPongTransform>();
			pingPong.enabled = true;
			pingPong.StartPingPong();
		}

		public void StopAnimatingTimeText() {
			textTimeRect.GetComponent<PingPongTransform>().StopTimeScaling(0.2f);
		}

		public void HandleSpeedBar() {
			speedBar.SetActive(game.speedTime > 0);
			// A rounded speed time of 4 fills 40% of the bar, and 10 fills it.
			imgSpeedBar.fillAmount = game.speedTimeRounded / 10f;
		}

		public void HideSpeedBar() {
			speedBar.SetActive(false);
		}

		public void DisplayPauseMenu() {
			pauseMenu.SetActive(true);
			imgFlailTiledBG.enabled = true;
		}

		public void HidePauseMenu() {
			pauseMenu.SetActive(false);
		}

		public void ResumeGameFromPauseMenu() {
			// Calls the same GameManager method as the pause button.
			game.PauseGame();
		}

		public void DoOnRoundStart() {
			menuPanel.SetActive(false);
			inGamePanel.SetActive(true);
			pauseBtnImage.enabled = true;
			pauseBtnImage.raycastTarget = true;
			frLogoFlailCanRotate = false;
		}

		public void DisableUIDuringReset() {
			roundEndPanel.SetActive(false);
			inGamePanel.SetActive(false);
			endReasonText.GetComponent<Text>().enabled = false;
		}

		public void ScaleTransitionImageDownAfterStartup() {
			StartCoroutine(ScaleTransitionDown());
		}

		public void ScaleTransitionImgAfterResetIsDone() {
			StartCoroutine(ScaleTransitionDown());
		}

		private IEnumerator ScaleTransitionDown() {
			imgTransition.enabled = true;
			float elapsedTime = 0;
			while (elapsedTime < transitionDuration) {
				// Clamping makes the last frame land on scale zero; this loop ignores pausing and
				// uses scaled time.
				elapsedTime = Mathf.Min(elapsedTime + Time.deltaTime, transitionDuration);
				imgTransition.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / transitionDuration);
				yield return null;
			}
			imgTransition.enabled = false;
			// The menu appears only after the transition is done.
			menuPanel.SetActive(true);
		}

		public void UpdateRoundEndScreenshotUIElements(int score, int topScore, int vehicleClass) {
			textRoundEndScore.text = score.ToString();
			textRoundEndTopScore.text = topScore.ToString();
			textRoundEndVehicleClass.text = vehicleClass.ToString();
		}

		public IEnumerator HideInGameUIElements() {
			inGamePanel.SetActive(false);
			// Yields one frame after hiding the in-game panel.
			yield return null;
		}

		public IEnumerator DisplayEndReason(float duration) {
			endReasonText.UpdateReason(game.wrecked);
			// This wait uses scaled time, so it stretches while timeScale is low, and the
			// round-end panel appears only after it.
			yield return new WaitForSeconds(duration);
			roundEndPanel.SetActive(true);
		}

		public static UI Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<UI>();
				}
				return instance;
			}
		}
	}
}
