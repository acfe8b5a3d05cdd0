/*
 * Shows the active mission's goal, description and name on the pre-game panel. Start finds
 * LevelsManager on the object tagged MainScripts and fills the texts. The texts are filled again
 * on every LanguageChanged, and the handler is removed when the panel is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeforeGameInfoHud : MonoBehaviour
{
	public Text SumText;
	public Text DescriptionText;
    public Text MainHeader;

    LevelsManager LevelsMngr;
    void Start(){
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        LanguageManager.Instance.LanguageChanged += UpdateText;
        UpdateText();
    }

    private void UpdateText()
    {
        SumText.text = LevelsMngr.ActiveMission.Goal;
        DescriptionText.text = LevelsMngr.ActiveMission.Description;
        MainHeader.text = LevelsMngr.ActiveMission.Name;
    }

    void OnDestroy(){
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }

}
