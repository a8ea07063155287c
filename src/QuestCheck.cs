/*
 * Mirrors a fixed set of achievement flags from PreviewLabs PlayerPrefs into public bools, then
 * reports each set flag to Main.Instance. Start calls UpdateQuestStatus, which reads every flag
 * with false as the default. PostAchievements then walks the bools and posts the matching ID for
 * each true one. The same string serves as both the preference key and the achievement ID, so the
 * two must stay identical when either is changed. PostAchievements reads only the cached fields,
 * so calling it before UpdateQuestStatus, or after the stored prefs change without a refresh,
 * posts stale state.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

 

public class QuestCheck : MonoBehaviour
{

   
    /// <summary>
    /// These are cached copies of the stored flags, one per preference key. They are public so
    /// other scripts can read them and hidden in the Inspector because UpdateQuestStatus overwrites
    /// any edited value at runtime.
    /// </summary>
    [HideInInspector]public bool ACHIV_LEVEL_1;
    [HideInInspector]public bool ACHIV_LEVEL_10;
    [HideInInspector]public bool ACHIV_LEVEL_20;
    [HideInInspector]public bool ACHIV_LEVEL_30;
    [HideInInspector]public bool ACHIV_LEVEL_40;
    [HideInInspector]public bool ACHIV_LEVEL_50;
    
    [HideInInspector]public bool ACHIV_BUMPED_10;
    [HideInInspector]public bool ACHIV_BUMPED_50;
    [HideInInspector]public bool ACHIV_BUMPED_100;
    [HideInInspector]public bool ACHIV_BUMPED_300;
    [HideInInspector]public bool ACHIV_BUMPED_500;
    
    [HideInInspector]public bool ACHIV_COINS_100;
    [HideInInspector]public bool ACHIV_COINS_500;
    [HideInInspector]public bool ACHIV_COINS_1K;
    [HideInInspector]public bool ACHIV_COINS_3K;
    [HideInInspector]public bool ACHIV_COINS_10K;
    
    [HideInInspector]public bool ACHIV_REVIVE_10;
    [HideInInspector]public bool ACHIV_REVIVE_30;
    [HideInInspector]public bool ACHIV_REVIVE_70;
    [HideInInspector]public bool ACHIV_REVIVE_100;
    [HideInInspector]public bool ACHIV_REVIVE_150;
    
    /// <summary>
    /// UNLOCK_ALL and SHARE_SCORE are not numeric thresholds like the groups above, but they load
    /// and post exactly the same way.
    /// </summary>
    [HideInInspector]public bool ACHIV_UNLOCK_5;
    [HideInInspector]public bool ACHIV_UNLOCK_ALL;
    [HideInInspector]public bool ACHIV_SHARE_SCORE;
   
    /// <summary>
    /// Loads the flags once when this component starts. Call UpdateQuestStatus again if the stored
    /// values may have changed since then.
    /// </summary>
    private void Start()
    {
        UpdateQuestStatus();
    }
    
    /// <summary>
    /// Overwrites every field from storage. A key that was never saved yields false, so on a fresh
    /// install every flag is false and PostAchievements posts nothing.
    /// </summary>
    public void UpdateQuestStatus()
    {
        ACHIV_LEVEL_1 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_1",false);
        ACHIV_LEVEL_10 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_10",false);
        ACHIV_LEVEL_20 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_20",false);
        ACHIV_LEVEL_30 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_30",false);
        ACHIV_LEVEL_40 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_40",false);
        ACHIV_LEVEL_50 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_LEVEL_50",false);

        ACHIV_BUMPED_10 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_BUMPED_10",false);
        ACHIV_BUMPED_50 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_BUMPED_50",false);
        ACHIV_BUMPED_100 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_BUMPED_100",false);
        ACHIV_BUMPED_300 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_BUMPED_300",false);
        ACHIV_BUMPED_500 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_BUMPED_500",false);

        ACHIV_COINS_100 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_COINS_100",false);
        ACHIV_COINS_500 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_COINS_500",false);
        ACHIV_COINS_1K = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_COINS_1K",false);
        ACHIV_COINS_3K = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_COINS_3K",false);
        ACHIV_COINS_10K = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_COINS_10K",false);

        ACHIV_REVIVE_10 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_REVIVE_10",false);
        ACHIV_REVIVE_30 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_REVIVE_30",false);
        ACHIV_REVIVE_70 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_REVIVE_70",false);
        ACHIV_REVIVE_100 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_REVIVE_100",false);
        ACHIV_REVIVE_150 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_REVIVE_150",false);

        ACHIV_UNLOCK_5 = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_UNLOCK_5",false);
        ACHIV_UNLOCK_ALL = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL",false);
        ACHIV_SHARE_SCORE = PlayerPrefs.GetBool("YOUR_ACHIEVEMENT_ID_SHARE_SCORE",false);


            // Flush persists any pending PlayerPrefs changes. This method only reads, so the flush
            // writes out whatever other code has set.
            PlayerPrefs.Flush();
    }
    
    
    /// <summary>
    /// Posts one achievement for each true flag, in field order. False flags are skipped, so
    /// nothing is ever revoked. Every call reposts all unlocked achievements, including ones
    /// already reported. Example: if only LEVEL_1 and COINS_100 are true, exactly two posts are
    /// made.
    /// </summary>
    public void PostAchievements()
    {
        if(ACHIV_LEVEL_1)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_1");
        }
        if(ACHIV_LEVEL_10)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_10");
        }
        if(ACHIV_LEVEL_20)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_20");
        }
        if(ACHIV_LEVEL_30)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_30");
        }
        if(ACHIV_LEVEL_40)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_40");
        }
        if(ACHIV_LEVEL_50)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_50");
        }
        
        
        // The checks are independent: a higher threshold being true does not imply a lower one
        // here, and each flag posts only its own ID.
        if(ACHIV_BUMPED_10)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_10");
        }
        if(ACHIV_BUMPED_50)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_50");
        }
        if(ACHIV_BUMPED_100)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_100");
        }
        if(ACHIV_BUMPED_300)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_300");
        }
        if(ACHIV_BUMPED_500)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_500");
        }
        
        
        if(ACHIV_COINS_100)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_100");
        }
        if(ACHIV_COINS_500)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_500");
        }
        if(ACHIV_COINS_1K)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_1K");
        }
        if(ACHIV_COINS_3K)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_3K");
        }
        if(ACHIV_COINS_10K)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_10K");
        }
        
        
        if(ACHIV_REVIVE_10)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_10");
        }
        if(ACHIV_REVIVE_30)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_30");
        }
        if(ACHIV_REVIVE_70)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_70");
        }
        if(ACHIV_REVIVE_100)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_100");
        }
        if(ACHIV_REVIVE_150)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_150");
        }
        
        
        if(ACHIV_UNLOCK_5)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_5");
        }
        if(ACHIV_UNLOCK_ALL)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL");
        }
        if(ACHIV_SHARE_SCORE)
        {
            Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SHARE_SCORE");
        }
        
        
    }
   
}
