// Stand-in for the UniRate plug-in (asks the player to rate the app).
// Does: counts significant events (LogEvent), raises OnPromptedForRating once the count reaches
// eventsUntilPrompt while the player has neither rated nor declined, opens appStoreUrl with
// Application.OpenURL when the player wants to rate; count and answers are kept in
// PreviewLabs.PlayerPrefs (flushed).
// Doesn't: show its own dialog, check the network, track app versions or remind later.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	private const string EventCountKey = "UniRate.EventCount";
	private const string RatedKey = "UniRate.Rated";
	private const string DeclinedKey = "UniRate.Declined";

	public delegate void OnPromptedForRatingDelegate();
	public event OnPromptedForRatingDelegate OnPromptedForRating;

	public int eventsUntilPrompt = 3;
	public string appStoreUrl = "market://details?id=APP_ID";

	private static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("UniRate");
				instance = go.AddComponent<UniRate>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	public void LogEvent(bool canPrompt)
	{
		int count = PreviewLabs.PlayerPrefs.GetInt(EventCountKey, 0) + 1;
		PreviewLabs.PlayerPrefs.SetInt(EventCountKey, count);
		PreviewLabs.PlayerPrefs.Flush();
		bool answered = PreviewLabs.PlayerPrefs.GetBool(RatedKey, false) || PreviewLabs.PlayerPrefs.GetBool(DeclinedKey, false);
		if (canPrompt && count >= eventsUntilPrompt && !answered && OnPromptedForRating != null)
			OnPromptedForRating();
	}

	public void RateIfNetworkAvailable()
	{
		Application.OpenURL(appStoreUrl);
	}

	// Reached through SendMessage("UniRateUserWantToRate").
	private void UniRateUserWantToRate()
	{
		Application.OpenURL(appStoreUrl);
		PreviewLabs.PlayerPrefs.SetBool(RatedKey, true);
		PreviewLabs.PlayerPrefs.Flush();
	}

	// Reached through SendMessage("UniRateUserDeclinedPrompt").
	private void UniRateUserDeclinedPrompt()
	{
		PreviewLabs.PlayerPrefs.SetBool(DeclinedKey, true);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
