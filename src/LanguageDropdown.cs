/*
 * Fills a Dropdown with the language names from LanguageManager, selects the active one, and
 * switches language when the user picks another. Options are appended in list order, so an
 * option's index equals its index in Languages, as long as the dropdown starts with no options.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageDropdown : MonoBehaviour
{

    public delegate void ValueChanged();
    public event ValueChanged LanguageChanged;

    Dropdown dropdown;
    // Use this for initialization
    void Start()
    {
        dropdown = gameObject.GetComponent<Dropdown>();
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        int count = LanguageManager.Instance.Languages.Count;

        for (int i = 0; i < count; i++)
        {
            options.Add(new Dropdown.OptionData(LanguageManager.Instance.Languages[i].Name));
        }

        dropdown.AddOptions(options);
        // This is set before the listener is attached, so selecting the starting language does not
        // call ChangeLanguage.
        dropdown.value = LanguageManager.Instance.GetIndexOfLanguage();

        dropdown.onValueChanged.AddListener(delegate {
            myDropdownValueChangedHandler(dropdown);
        });
    }

    void myDropdownValueChangedHandler(Dropdown target)
    {
        // The picked index maps back into Languages: the third option calls ChangeLanguage with
        // Languages[2].Id.
        LanguageManager.Instance.ChangeLanguage(LanguageManager.Instance.Languages[target.value].Id);
    }
}
