/*
 * Loads a hierarchy of cities, mission groups and missions from a JSON resource, overlays saved
 * completion flags, and tracks which city, group and mission are active. ParseAllLevels builds
 * fresh objects on every call, and UpdateSelectedMission or UpdateActiveDatas then chooses the
 * active items. Each active setter raises its own change event. The navigation methods treat Id
 * values as list positions. SaveGame writes only the completion flags, nested by position, to
 * PlayerPrefs and to the cached string that the next parse reads back, and it runs again when the
 * component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class LevelsManager : MonoBehaviour
{
    public static LevelsManager Instance;
    public List<City> Cities;
    public delegate void CityDelegate(City city);

    public delegate void MissionGroupDelegate(MissionGroup missionGroup);

    public delegate void MissionDelegate(Mission mission);

    public event CityDelegate CityChanged;

    public event MissionGroupDelegate MissionGroupChanged;

    public event MissionDelegate MissionChanged;

    private City _activeCity;
    public City ActiveCity
    {
        get { return _activeCity; }
        set
        {
            _activeCity = value;
            OnCityChanged();
        }
    }

    private MissionGroup _missionGroup;
    public MissionGroup ActiveMissionGroup
    {
        get { return _missionGroup; }
        set
        {
            _missionGroup = value;
            OnMissionGroupChanged();
        }
    }

    private Mission _mission;
    public Mission ActiveMission
    {
        get { return _mission; }
        set
        {
            _mission = value;
            OnMissionChanged();
        }
    }
    /// <summary>
    /// Cached save JSON, where empty means no saved progress. SaveGame keeps it current, so a
    /// reparse after a language change restores the latest progress.
    /// </summary>
    private string SavedLevelDataJson;

    private void Awake()
    {
        Instance = this;
        SavedLevelDataJson = PlayerPrefs.GetString("LevelSaveData", string.Empty);
        // Parses the levels-en resource; LanguageManager's Start reparses with the active
        // language's file after every Awake has run.
        ParseAllLevels("levels-en");

        UpdateSelectedMission();
    }

    public void UpdateSelectedMission()
    {
        // Picks the first city with an incomplete group, then its first incomplete group and
        // mission, falling back to the last item at each level. The setters raise CityChanged,
        // MissionGroupChanged and MissionChanged in that order.
        ActiveCity = GetFirstIncompleteCity();
        ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);
        ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
    }

    public void NextMission()
    {
        // Uses the mission Id as its index in Missions; for Id 2 in a group of 3 nothing happens,
        // because 3 > 3 is false.
        if (ActiveMissionGroup.Missions.Count > ActiveMission.Id + 1)
        {
            ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id + 1];
        }
    }

    public void NextCity()
    {
        // Same index rule for cities; moving to another city resets the group and mission to the
        // first incomplete ones there.
        if (Cities.Count > ActiveCity.Id + 1)
        {
            ActiveCity = Cities[ActiveCity.Id + 1];
            ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    public void ChangeMissionGroup(int id)
    {
        // Choosing the group that is already active keeps the current mission instead of jumping
        // to the first incomplete one.
        if (ActiveMissionGroup != null && ActiveMissionGroup.Id == id)
        {
            return;
        }
        var missionGroup = GetMissionGroupWithId(id);
        // An id not found in the active city leaves the selection untouched.
        if (missionGroup != null)
        {
            ActiveMissionGroup = missionGroup;
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    public void PreviousMission()
    {
        // Stops at Id 0; otherwise steps back one list position.
        if (ActiveMission.Id > 0)
        {
            ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id - 1];
        }
    }

    public void PreviousCity()
    {
        if (ActiveCity.Id > 0)
        {
            ActiveCity = Cities[ActiveCity.Id - 1];
            ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    private void OnCityChanged()
    {
        if (CityChanged != null)
        {
            CityChanged(ActiveCity);
        }
    }

    private void OnMissionGroupChanged()
    {
        if (MissionGroupChanged != null)
        {
            MissionGroupChanged(ActiveMissionGroup);
        }
    }

    private void OnMissionChanged()
    {
        if (MissionChanged != null)
        {
            MissionChanged(ActiveMission);
        }
    }

    #region DataGetters
    private City GetFirstIncompleteCity()
    {
        if (Cities.Count <= 0)
            return null;
        for (int i = 0; i < Cities.Count; i++)
        {
            City city = Cities[i];
            for (int j = 0; j < city.MissionGroups.Count; j++)
            {
                if (!city.MissionGroups[j].Completed)
                {
                    // A city counts as incomplete if any of its groups has Completed false.
                    return Cities[i];
                }
            }
        }
        // When every group in every city is completed, the last city is returned, so there is
        // still a selection.
        return Cities[Cities.Count - 1];
    }

    private Mission GetFirstIncompleteMission(MissionGroup missionGroup)
    {
        if (missionGroup.Missions.Count <= 0)
            return null;
        for (int i = 0; i < missionGroup.Missions.Count; i++)
        {
            if (!missionGroup.Missions[i].Completed)
            {
                return missionGroup.Missions[i];
            }
        }
        // When all missions are complete, the last one stays selected.
        return missionGroup.Missions[missionGroup.Missions.Count - 1];
    }

    private MissionGroup GetFirstIncompleteMissionGroup(City city)
    {
        if (city.MissionGroups.Count <= 0)
            return null;
        for (int i = 0; i < city.MissionGroups.Count; i++)
        {
            // Unlike GetFirstIncompleteCity, this tests the Completed flag of the group's last
            // mission rather than the group's own Completed field.
            if (!city.MissionGroups[i].Missions[city.MissionGroups[i].Missions.Count - 1].Completed)
            {
                return city.MissionGroups[i];
            }
        }
        return city.MissionGroups[city.MissionGroups.Count - 1];
    }

    private MissionGroup GetMissionGroupWithId(int id)
    {
        // Searches only ActiveCity, so ActiveCity must be set before this is called.
        if (ActiveCity.MissionGroups.Count <= 0)
            return null;
        for (int i = 0; i < ActiveCity.MissionGroups.Count; i++)
        {
            if (ActiveCity.MissionGroups[i].Id == id)
            {
                return ActiveCity.MissionGroups[i];
            }
        }
        return null;
    }

    public City GetCityWithName(string name)
    {
        for (int i = 0; i < Cities.Count; i++)
        {
            if (Cities[i].Name == name)
            {
                return Cities[i];
            }
        }
        // Linear search by name; returns null when no city matches, as GetCityWithId does for ids.
        return null;
    }

    public City GetCityWithId(int id)
    {
        for (int i = 0; i < Cities.Count; i++)
        {
            if (Cities[i].Id == id)
            {
                return Cities[i];
            }
        }
        return null;
    }
    #endregion DataGetters
    
    #region Parser
    public void ParseAllLevels(string source)
    {
        // Replaces Cities with new objects on every call, so references held elsewhere go stale
        // until UpdateActiveDatas finds the new ones by id.
        Cities = new List<City>();
        TextAsset textAsset = Resources.Load<TextAsset>(source);
        JSONNode levelsData = JSON.Parse(textAsset.text);
        //deserialize cities
        JSONArray arrayOfCities = levelsData["Cities"].AsArray;
        for (int i = 0; i < arrayOfCities.Count; i++)
        {
            // JsonUtility fills the city from its JSON; MissionGroups is then replaced and filled
            // by hand from the nested array, and the groups and missions below are handled the
            // same way.
            var city = JsonUtility.FromJson<City>(arrayOfCities[i].ToString());
            
            city.MissionGroups = new List<MissionGroup>();
            //deserialize cityGroups
            JSONArray arrayOfMissionGroups = arrayOfCities[i]["MissionGroups"].AsArray;
            for (int j = 0; j < arrayOfMissionGroups.Count; j++)
            {
                var missionGroup = JsonUtility.FromJson<MissionGroup>(arrayOfMissionGroups[j].ToString());
                city.MissionGroups.Add(missionGroup);
                
                missionGroup.Missions = new List<Mission>();
                //deserialize missions
                JSONArray arrayOfMissions =  arrayOfMissionGroups[j]["Missions"].AsArray;
                for (int k = 0; k < arrayOfMissions.Count; k++)
                {
                    var mission = JsonUtility.FromJson<Mission>(arrayOfMissions[k].ToString());
                    missionGroup.Missions.Add(mission);
                    // Each mission's Rewards object holds a First and a Replay reward, and each is
                    // deserialized separately.
                    mission.FirstReward =
                        JsonUtility.FromJson<RewardVO>(arrayOfMissions[k]["Rewards"]["First"].ToString());
                    mission.ReplayReward =
                        JsonUtility.FromJson<RewardVO>(arrayOfMissions[k]["Rewards"]["Replay"].ToString());
                }
            }
            Cities.Add(city);
        }
        
        //if something was saved before, load it and mark completed missions
        
        if (SavedLevelDataJson == string.Empty)
            return;
        // Without a save, the completion values from the level file stay as they are.
        JSONNode savedLevelInfo = JSON.Parse(SavedLevelDataJson);
        JSONArray arrayOfSavedCities = savedLevelInfo["Cities"].AsArray;
        for (int i = 0; i < arrayOfSavedCities.Count; i++)
        {
            var savedCity = arrayOfSavedCities[i];
            JSONArray arrayOfSavedMissionGroups = arrayOfSavedCities[i]["MissionGroups"].AsArray;
            for (int j = 0; j < arrayOfSavedMissionGroups.Count; j++)
            {
                var savedMissionGroup = arrayOfSavedMissionGroups[j];
                JSONArray arrayOfSavedMissions = arrayOfSavedMissionGroups[j]["Missions"].AsArray;
                for (int k = 0; k < arrayOfSavedMissions.Count; k++)
                {
                    // Flags are matched by the positions i, j and k rather than by id, so the save
                    // must follow the level file's order, as saves written by SaveGame do.
                    Cities[i].MissionGroups[j].Missions[k].Completed = arrayOfSavedMissions[k].AsBool;
                }
            }
        }
    }
    #endregion Parser
    //used when language is changed to update city missionGroup, mission
    public void UpdateActiveDatas()
    {
        // There is nothing to remap before the first selection exists.
        if (ActiveCity == null) 
            return;
        // Finds the active items again by id in the freshly parsed Cities. The order matters:
        // GetMissionGroupWithId searches the new ActiveCity, and the mission is then taken by
        // using its Id as an index.
        ActiveCity = GetCityWithId(ActiveCity.Id);
        ActiveMissionGroup = GetMissionGroupWithId(ActiveMissionGroup.Id);
        ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id];
    }

    public void SaveGame()
    {
        // Builds {"Cities":[{"MissionGroups":[{"Missions":[true,false]}]}]}, which holds only
        // Completed flags in the shape ParseAllLevels reads back.
        JSONClass levelSaveJson = new JSONClass();
        JSONArray cityDataArr = new JSONArray();
        levelSaveJson.Add("Cities", cityDataArr);
        for (int i = 0; i < Cities.Count; i++)
        {
            JSONClass cityData = new JSONClass();
            cityDataArr.Add(cityData);
            JSONArray missionGroupDataArr = new JSONArray();
            cityData.Add("MissionGroups",missionGroupDataArr);
            for (int j = 0; j < Cities[i].MissionGroups.Count; j++)
            {
                JSONClass missionGroupData = new JSONClass();
                missionGroupDataArr.Add(missionGroupData);
                JSONArray missionDataArr = new JSONArray();
                missionGroupData.Add("Missions",missionDataArr);
                for (int k = 0; k < Cities[i].MissionGroups[j].Missions.Count; k++)
                {
                    missionDataArr.Add(new JSONData(Cities[i].MissionGroups[j].Missions[k].Completed));
                }
            }
        }
        // Updates the cached string as well as PlayerPrefs, so a later ParseAllLevels restores the
        // current progress.
        PlayerPrefs.SetString("LevelSaveData", SavedLevelDataJson = levelSaveJson.ToString());
    }

    private void OnDestroy()
    {
        // Saves progress whenever the component is destroyed, such as on scene unload or quit.
        SaveGame();
    }
}
