/*
 * Serves translated strings keyed by LocalizeKey in the current language. Awake picks a language
 * from the device's system language, using English for any unlisted one, and builds a
 * key-to-translations dictionary from the first sheet of the serialized spreadsheet asset. Start
 * then applies the language saved by SaveMgr, if there is one. Changing the language notifies
 * every LocalizeItem in the scene so it can refresh its text.
 */
using UnityEngine;
using System.Collections.Generic;
using DSSLocalize;
using UnityEngine.UI;

public class LocalizeMgr : ManagerBase<LocalizeMgr> {
    [SerializeField]
    private Entity_Sheet1 languageSheet;

    private Dictionary<LocalizeKey, string[]> languageDic;

    public LanguageType CurrentLanguageType { get; protected set; }

    protected override void Awake()
    {
        base.Awake();

        checkDeviceLanguage();

        initDic();
    }

    protected override void Start()
    {
        base.Start();

        initDefaultLanguage();
	}

    void initDefaultLanguage()
    {
        //NOTE LazySave
        int currentType = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLanguageType();

        //Default Language
        if (currentType == -1)
        {
            return;
        }

        SetLanguageType((LanguageType)currentType);
    }

    void checkDeviceLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                CurrentLanguageType = LanguageType.Japanese;
                break;
            case SystemLanguage.English:
                CurrentLanguageType = LanguageType.English;
                break;
            case SystemLanguage.Chinese:
                CurrentLanguageType = LanguageType.Chinese;
                break;
            case SystemLanguage.Vietnamese:
                CurrentLanguageType = LanguageType.Vietnamese;
                break;
            default:
                CurrentLanguageType = LanguageType.English;
                break;
        }
    }

    void initDic()
    {
        languageDic = new Dictionary<LocalizeKey, string[]>();

        foreach (Entity_Sheet1.Param param in languageSheet.sheets[0].list)
        {
            List<string> tStringList = new List<string>();

            tStringList.Add(param.Japanese);
            tStringList.Add(param.English);
            tStringList.Add(param.Chinese);
            // GetWord indexes this column order by LanguageType's integer value, so the enum's
            // values must follow the same order.
            tStringList.Add(param.Vietnamese);

            // Enum.Parse throws if a KEY cell names no LocalizeKey member, and Dictionary.Add
            // throws on a repeated key.
            LocalizeKey key = (LocalizeKey)System.Enum.Parse(typeof(LocalizeKey), param.KEY);

            languageDic.Add(key, tStringList.ToArray());
        }

        // From here on the sheet reference is null, so GetLanguageSheet returns null once Awake
        // has run.
        languageSheet = null;
    }

    public Entity_Sheet1 GetLanguageSheet()
    {
        return languageSheet;
    }

    public void SetLanguageType(LanguageType type)
    {
        CurrentLanguageType = type;

        BroadcastLanguageChange();
    }


    public void SetAndSaveLanguageType(LanguageType type)
    {
        SetLanguageType(type);

        //NOTE LazySave
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveLanguageType((int)type);
    }

    void BroadcastLanguageChange()
    {
        // Only active objects found at call time are notified.
        LocalizeItem[] items = GameObject.FindObjectsOfType<LocalizeItem>();

        foreach (LocalizeItem item in items)
        {
            item.OnChangeLanguage();
        }
    }

    public string GetWord(LocalizeKey key)
    {
        if (languageDic == null)
        {
            // Returns empty until Awake has built the dictionary.
            return string.Empty;
        }

        if (languageDic.ContainsKey(key))
        {
            return languageDic[key][(int)CurrentLanguageType];
        }

        Debug.LogError("cannnot find key " + key);

        return string.Empty;
    }

    public string GetWord(string keyStr)
    {
        // Throws from Enum.Parse if the string is not a LocalizeKey name.
        return GetWord((LocalizeKey)System.Enum.Parse(typeof(LocalizeKey), keyStr));
    }

    public Font GetFont()
    {
        return null;
    }

    public void SetFont(Text text)
    {
        
    }
}
