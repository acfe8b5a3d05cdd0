/*
 * Shows the success panel: message, base coin reward, headshot bonus and their total. Awake picks
 * the base reward and shows a headshot bonus of 0. Callers later set the bonus through
 * UpdateHeadshot, and GetTotalReward returns the sum.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessHud : MonoBehaviour
{
	public Text SuccessMessage;
	public Text RewardText;
	public Text HeadShotRewardText;
	public Text TotalRewardText;
	LevelsManager LevelsMngr;
    int reward;
    int headshot;

	void Awake(){
        Debug.Log("awaked");
		LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
		LanguageManager.Instance.LanguageChanged += UpdateText;
		UpdateText();
        // A mission already marked Completed pays ReplayReward.Coin. Otherwise it pays
        // FirstReward.Coin.
        reward = LevelsMngr.ActiveMission.Completed ? LevelsMngr.ActiveMission.ReplayReward.Coin : LevelsMngr.ActiveMission.FirstReward.Coin;	
		RewardText.text = reward.ToString();
		HeadShotRewardText.text = "0";
		TotalRewardText.text = reward.ToString();
	}

	private void UpdateText()
	{
		SuccessMessage.text = LevelsMngr.ActiveMission.SuccessMessage;
	}

    /// <summary>
    /// headshot stays 0 until UpdateHeadshot runs, so earlier calls return only the base reward.
    /// </summary>
    public int GetTotalReward()
    {
        return reward + headshot;
    }

	public void UpdateHeadshot(int point)
	{
        // This replaces the earlier bonus rather than adding to it. With reward 50 and point 20,
        // the total shows 70.
        headshot = point;
		HeadShotRewardText.text = point.ToString();
		TotalRewardText.text = (reward + point).ToString();
	}

	void OnDestroy(){
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
