/*
 * Sets its Text to the active language's word for Id at Start and after each language change.
 */
using UnityEngine;

public class LanguageItem : MonoBehaviour {

    public string Id;

    void Start()
    {
        UpdateText();
        LanguageManager.Instance.LanguageChanged += UpdateText;
    }

    void UpdateText()
    {
        // A key missing from Words throws KeyNotFoundException.
        gameObject.GetComponent<UnityEngine.UI.Text>().text = LanguageManager.Instance.ActiveLanguage.Words[Id];
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }
}
