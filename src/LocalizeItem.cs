using UnityEngine;
using UnityEngine.UI;
using DSSLocalize;

/// <summary>
/// A Text showing the word of its key in the current language.
/// </summary>
public class LocalizeItem : MonoBehaviour
{
    [SerializeField]
    LocalizeKey key;
    [SerializeField]
    Text text;

    void Start()
    {
        OnChangeLanguage();
    }

    void OnEnable()
    {
        // LocalizeMgr tells only the active items of a change, so a reopened panel catches up here.
        OnChangeLanguage();
    }

    public void OnChangeLanguage()
    {
        text.text = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(key);
    }
}
