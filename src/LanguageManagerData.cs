/// <summary>
/// Serializable snapshot holding one flag, copied from the language manager's isChineseToSave.
/// </summary>
[System.Serializable]
public class LanguageManagerData
{
    public bool isChinese;

    public LanguageManagerData(Manager_Language languageManager)
    {
        isChinese = languageManager.isChineseToSave;
    }
}
