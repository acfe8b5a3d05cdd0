/*
 * Mission selection screen that mirrors the state held by LevelsManager. Its navigation buttons
 * only forward calls to LevelsManager, whose CityChanged, MissionGroupChanged and MissionChanged
 * events then update the display. Start reads the current city, group and mission once and then
 * subscribes; OnDestroy unsubscribes. A city change adds that city's map beside the previous one,
 * and Update slides it to the origin and then destroys the older maps.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionScreenController : MonoBehaviour 
{
    public Button CityBack;
    public Button CityNext;
    public Button LevelBack;
    public Button LevelNext;
    public Button StartBtn;
    public Button DamageRecommendedBtn;

    public Text CitySelect;
    public Text LevelHeader;
    public Text LevelNumberText;
    public Text MissionDescription;
    public Text EnergyConsumeText;
    public Text RewardCoinText;
    public Text CompletedText;

    LevelsManager LevelsMngr;
    City ActiveCity;
    MissionGroup ActiveMissionGroup;
    Mission ActiveMission;
    GameObject LastMap;
    /// <summary>
    /// Set by UpdateCity and cleared by Update once the newest map reaches the origin.
    /// </summary>
    bool TweenMap = false;

    public GameObject MapLayer;


    /// <summary>
    /// Map instances in creation order; the last entry is the one sliding into view.
    /// </summary>
    ArrayList Maps = new ArrayList();

    public GameObject EnergyBuyPopup;
    public GameObject DamageAlertPopup;
    EnergyManager EnergyMngr;

    public GameObject MissionDetail;


    void Start()
    {
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();

        LevelsMngr.UpdateSelectedMission();
        UpdateCity(LevelsMngr.ActiveCity);
        // The group must be set before UpdateMission, which reads ActiveMissionGroup for its
        // n/total label and its button states.
        UpdateMissionGroup(LevelsMngr.ActiveMissionGroup);
        UpdateMission(LevelsMngr.ActiveMission);

        LevelsMngr.MissionChanged += new LevelsManager.MissionDelegate(UpdateMission);
        LevelsMngr.MissionGroupChanged += new LevelsManager.MissionGroupDelegate(UpdateMissionGroup);
        LevelsMngr.CityChanged += new LevelsManager.CityDelegate(UpdateCity);
    }

    public void NextCity()
    {
        LevelsMngr.NextCity();
    }

    public void DamageRecommendedBtnClicked()
    {
        Instantiate(DamageAlertPopup);
    }

    public void PreviousCity()
    {
        LevelsMngr.PreviousCity();
    }

    public void NextMission()
    {
        LevelsMngr.NextMission();
    }

    public void PreviousMission()
    {
        LevelsMngr.PreviousMission();
    }

    public void ChangeMissionGroup(int id)
    {
        LevelsMngr.ChangeMissionGroup(id);
    }

    void UpdateButtons()
    {
        // City buttons are enabled by whether a city with the neighbouring Id exists.
        CityNext.interactable = LevelsMngr.GetCityWithId(ActiveCity.Id + 1) != null;
        CityBack.interactable = LevelsMngr.GetCityWithId(ActiveCity.Id - 1) != null;

        // Mission Ids act as zero-based indexes into the group's Missions; e.g. Id 2 in a group of
        // 3 disables Next.
        LevelBack.interactable = ActiveMission.Id > 0;
        LevelNext.interactable = ActiveMissionGroup.Missions.Count > ActiveMission.Id + 1;

        // The damage alert button appears when the mission's target health exceeds the selected
        // weapon's damage.
        DamageRecommendedBtn.gameObject.SetActive(LevelsMngr.ActiveMission.Health > WeaponsManager.Instance.SelectedWeapon.Damage);
    }

    void UpdateCity(City city)
    {
        ActiveCity = city;
        CitySelect.text = ActiveCity.Name;
        // Mission details are hidden for the city with Id 1.
        MissionDetail.SetActive(ActiveCity.Id != 1);

        GameObject TempMap;
        TempMap = (GameObject)Instantiate(Resources.Load("Maps/" + ActiveCity.Name));
        TempMap.transform.SetParent(MapLayer.transform);
        // The new map starts 994 units to the right of the newest existing map, or at the origin
        // if there are none.
        TempMap.transform.localPosition = (Maps.Count == 0) ? Vector3.zero : ((GameObject)Maps[Maps.Count - 1]).transform.localPosition + new Vector3(994, 0, 0);
        TempMap.transform.localScale = Vector3.one;
        Maps.Add(TempMap);

        LastMap = TempMap;
        TweenMap = true;
    }

    void Update() 
    {
        // A mission can start only if it is first in its group or the one before it is completed.
        StartBtn.interactable = ActiveMission.Id == 0 || ActiveMissionGroup.Missions[ActiveMission.Id - 1].Completed;
        

        if (TweenMap)
        {
            // Each frame the Lerp moves the map a Time.deltaTime*5 share of the remaining
            // distance, easing in until it is within 1 unit.
            if (Vector3.Distance(LastMap.transform.localPosition, Vector3.zero) > 1f)
            {
                LastMap.transform.localPosition = Vector3.Lerp(LastMap.transform.localPosition, Vector3.zero, Time.deltaTime * 5);

                // Older maps trail the moving one at 990-unit spacing, so they slide out together.
                for (int i = 0; i < Maps.Count - 1; i++)
                {
                    ((GameObject)Maps[i]).transform.localPosition = ((GameObject)Maps[i + 1]).transform.localPosition - new Vector3(990, 0, 0);
                }
            }
            else
            {
                TweenMap = false;
                LastMap.transform.localPosition = Vector3.zero;

                // Only the newest map survives the slide.
                while (Maps.Count > 1)
                {
                    GameObject lastm = (GameObject)Maps[0];
                    Maps.RemoveAt(0);
                    Destroy(lastm);
                }
            }
        }
    }

    void UpdateMissionGroup(MissionGroup missionGroup)
    {
        ActiveMissionGroup = missionGroup;
    }

    void UpdateMission(Mission mission)
    {
        ActiveMission = mission;

        LevelHeader.text = ActiveMission.Name;
        MissionDescription.text = ActiveMission.Description;
        LevelNumberText.text = (ActiveMission.Id + 1).ToString() + "/" + ActiveMissionGroup.Missions.Count;
        EnergyConsumeText.text = ActiveMission.EnergyConsume.ToString();
        // Shows the replay reward for completed missions and the first-time reward otherwise.
        RewardCoinText.text = (ActiveMission.Completed) ?  ActiveMission.ReplayReward.Coin.ToString() : ActiveMission.FirstReward.Coin.ToString();
        CompletedText.gameObject.SetActive(ActiveMission.Completed);

        UpdateButtons();
    }

    public void BackClicked()
    {
        SceneManager.LoadScene("WeaponScreen");
    }
    
    public void StartGame()
    {
        // Zero or negative energy opens the purchase popup instead of spending energy and loading
        // PlayScene.
        if (EnergyMngr.Energy <= 0)
        {
            Instantiate(EnergyBuyPopup);
        }
        else
        {
            EnergyMngr.PlayGame();
            SceneManager.LoadScene("PlayScene");
        }
    }
    
    void OnDestroy()
    {
        // Removing a freshly created delegate works because delegate removal matches on target and
        // method.
        LevelsMngr.MissionChanged -= new LevelsManager.MissionDelegate(UpdateMission);
        LevelsMngr.MissionGroupChanged -= new LevelsManager.MissionGroupDelegate(UpdateMissionGroup);
        LevelsMngr.CityChanged -= new LevelsManager.CityDelegate(UpdateCity);
    }
}
