/*
 * Rolls the end credits and then offers new game and quit buttons. startCredits blocks pausing and
 * marks the game paused. rollCredits then waits one second and lerps the panel's anchored position
 * from startPosition to endPosition. Finally it clears focusPaused and shows the buttons,
 * selecting new game when a joystick is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndCreditsScroll : MonoBehaviour
{
	public GameObject creditsPanel;
	public GameObject newGameButton;
	public GameObject quitButton;

	public PauseMenu pauseMenu;

	public Vector2 startPosition;
	public Vector2 endPosition;
	public float speed = 0.01f;

	public void startCredits()
	{
		StartCoroutine(rollCredits());
		pauseMenu.canPause = false;
		pauseMenu.paused = true;
	}

	private IEnumerator rollCredits()
	{

		float i = 0f;
		float y = creditsPanel.GetComponent<RectTransform>().offsetMin.y;
		Vector2 initialB = creditsPanel.GetComponent<RectTransform>().offsetMin;
		Vector2 initialT = creditsPanel.GetComponent<RectTransform>().offsetMax;
		bool waitAtStart = false;

		// wait a second at start
		while (!waitAtStart)
		{
			yield return new WaitForSeconds(1);
			waitAtStart = true;
		}


		while (i < 1)
		{
			// With speed 0.01, i gains 0.01 per second, so the scroll takes about 100 seconds.
			i += Time.deltaTime * speed;

			creditsPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(startPosition, endPosition, i);

			yield return new WaitForEndOfFrame();
		}

		pauseMenu.focusPaused = false;

		newGameButton.SetActive(true);
		quitButton.SetActive(true);
		if (InputReference.GetActiveController() == Rewired.ControllerType.Joystick)
		{
			newGameButton.GetComponent<Button>().Select();
			newGameButton.GetComponent<Button>().OnSelect(null);
		}
	}
}
