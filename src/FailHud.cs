/*
 * Fills the failure panel with the active mission's fail message at Awake and again on each
 * language change, and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailHud : MonoBehaviour
{
	public Text FailMessage;
	public Text FailReasonText;
	LevelsManager LevelsMngr;
	void Awake(){
		LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
		LanguageManager.Instance.LanguageChanged += UpdateText;
		UpdateText();
	}

	private void UpdateText()
	{
		FailMessage.text = LevelsMngr.ActiveMission.FailMessage;
	}

	void OnDestroy(){
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
