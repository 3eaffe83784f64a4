/// <summary>
/// Languages, in the same order as Entity_Sheet1's text fields.
/// </summary>
public enum LanguageType
{
    Japanese,
    English,
    Chinese,
    Vietnamese
}
