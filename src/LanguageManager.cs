/*
 * Loads every language from the languages JSON resource, each with an id, a name, a level file
 * name and a word table, and keeps one of them active. The chosen id is read from PlayerPrefs on
 * Awake and saved only when ChangeLanguage succeeds. Switching the language raises LanguageChanged
 * for the UI and makes LevelsManager reparse the active language's level file and remap its
 * selection.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public List<Language> Languages = new List<Language>();
    public Language ActiveLanguage;

    public delegate void LangDelegate();
    public event LangDelegate LanguageChanged;

    public static LanguageManager Instance;

    private void Awake()
    {
        Instance = this; 
        ParseAllLanguages();
        // Uses id 0 when nothing is saved; an unknown id leaves ActiveLanguage at its serialized
        // value.
        SetLanguage(PlayerPrefs.GetInt("Language", 0));
    }

    private void Start()
    {
        // Repeated here because LevelsManager.Instance may still be unset during this Awake; by
        // Start every Awake has run.
        UpdateLevelData();
    }

    void UpdateLevelData()
    {
        if (LevelsManager.Instance == null) 
            return;
        LevelsManager.Instance.ParseAllLevels(ActiveLanguage.LevelJsonName);
        LevelsManager.Instance.UpdateActiveDatas();
    }

    bool SetLanguage(int id)
    {
        for (int i = 0; i < Languages.Count; i++)
        {
            if (Languages[i].Id == id)
            {
                ActiveLanguage = Languages[i];
                UpdateLevelData();
                UpdateUI();
                return true;
            }
        }
        // An unknown id returns false and leaves ActiveLanguage unchanged.
        return false;
    }

    void UpdateUI()
    {
        if (LanguageChanged != null)
        {
            LanguageChanged();
        }
    }

    public void ChangeLanguage(int id)
    {
        bool success = SetLanguage(id);
        if (success)
        {
            // Saves only ids that matched a loaded language.
            PlayerPrefs.SetInt("Language", id);
        }
    }

    public int GetIndexOfLanguage()
    {
        for (int i = 0; i < Languages.Count; i++)
        {
            if (Languages[i].Id == ActiveLanguage.Id)
            {
                return i;
            }
        }
        //not found
        return 0;
    }

    void ParseAllLanguages()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("languages");
        JSONNode languagesData = JSON.Parse(textAsset.text);
        JSONArray arrayOfLanguages = languagesData["Languages"].AsArray;
        Language lang;
        for (int i = 0; i < arrayOfLanguages.Count; i++)
        {
            lang = new Language();
            lang.LevelJsonName = arrayOfLanguages[i]["LevelJsonName"].Value;
            lang.Name = arrayOfLanguages[i]["Name"].Value;
            lang.Id = arrayOfLanguages[i]["Id"].AsInt;
            JSONClass words = arrayOfLanguages[i]["Words"].AsObject;
            lang.Words = new Dictionary<string, string>();

            foreach (KeyValuePair<string, JSONNode> KVP in words)
            {
                // Copies each word's string value into the language's dictionary under its key.
                lang.Words.Add(KVP.Key, KVP.Value.Value);
            }
            Languages.Add(lang);
        }
    }
}
