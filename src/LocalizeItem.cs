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

    public void OnChangeLanguage()
    {
        text.text = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(key);
    }
}
