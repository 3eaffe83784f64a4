using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A table asset of sheets, each a list of rows that hold a key and its text in the same four
/// languages as LanguageType, one field per language.
/// </summary>
public class Entity_Sheet1 : ScriptableObject
{
    public List<Sheet> sheets = new List<Sheet>();

    [System.SerializableAttribute]
    public class Sheet
    {
        public List<Param> list = new List<Param>();
    }

    [System.SerializableAttribute]
    public class Param
    {
        public string KEY;
        public string Japanese;
        public string English;
        public string Chinese;
        public string Vietnamese;
    }
}
