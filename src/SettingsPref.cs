/*
 * Runs the settings panel. It shows the sound button's sprite from GameData.isSound, flips and
 * saves that flag, and routes the other buttons to Main.Instance, UniRate or scene loading, each
 * after playing the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class SettingsPref : MonoBehaviour
{

    public Button soundBtn;
    public Sprite onSound;
    public Sprite offSound;
  
    /// <summary>
    /// Refreshes the sprite every time the panel is shown again, since isSound may have changed
    /// while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        if (GameData.isSound == true)
        {
            soundBtn.image.sprite = onSound;
        }
        else
        {
            soundBtn.image.sprite = offSound;
        }
    }

    /// <summary>
    /// Repeats OnEnable's check. On first activation Unity calls OnEnable before Start, so both set
    /// the same sprite.
    /// </summary>
    private void Start()
    {
        if (GameData.isSound == true)
        {
            soundBtn.image.sprite = onSound;
        }
        else
        {
            soundBtn.image.sprite = offSound;
        }
    }
  
    public void SoundOnOff()
    {
        // The click sound plays only when turning sound on, after the flag is already true.
        if (GameData.isSound == true)
        {
            soundBtn.image.sprite = offSound;
            GameData.isSound = false;
        }
        else
        {
            soundBtn.image.sprite = onSound;
            GameData.isSound = true;
            Main.Instance.PlayButtonSound();
        }

        // Persists the setting under "Sound" and flushes it right away, then raises the event so
        // listeners apply the new state.
        PlayerPrefs.SetBool("Sound", GameData.isSound);
        PlayerPrefs.Flush();
        GameEventManager.TriggerSoundChange();
    }


    public void FBLike()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance.FBConnect();
    }

    public void RateMe()
    {
        Main.Instance.PlayButtonSound();
        UniRate.Instance.RateIfNetworkAvailable();
    }

    public void Help()
    {
        Main.Instance.PlayButtonSound();
        Application.LoadLevelAsync("Help");
    }

    public void RestorePurchase()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance._purchaseManager.RestorePurchase();
    }
    
    public void BuyNoAds()
    {
        Main.Instance.PlayButtonSound();
		Main.Instance._purchaseManager.PurchaseProduct("no_ads");
        
    }

    public void ShowAchievement()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance.ShowAcheivementsUI();
    }

    public void ShowLeaderBord()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance.ShowAllLeaderBoards();
    }

    public void BackFromSettings()
    {
        Main.Instance.PlayButtonSound();
        // Deactivates the parent object to close the whole panel. Reopening it fires OnEnable
        // again, which resyncs the sprite.
        transform.parent.gameObject.SetActive(false);
    }
}
