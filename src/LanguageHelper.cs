/*
 * Looks up localized values by key in an ExcelData table from Resources whose rows are key,
 * English and Japanese. The column follows Application.systemLanguage: Japanese, else English.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageHelper : SingletonMonoBehaviour<LanguageHelper>
{
    private const string LANGUAGE_DATA_PATH = "Data/Language";
    private const int COLUMN_KEY = 0;
    private const int COLUMN_ENGLISH = 1;
    private const int COLUMN_JAPANESE = 2;

    private Dictionary<string, string> _dataDict = new Dictionary<string, string>();

    protected override void Init()
    {
        base.Init();

        ExcelData excelData = Resources.Load<ExcelData>(LANGUAGE_DATA_PATH);
        if (excelData == null)
        {
            Debug.LogError(LANGUAGE_DATA_PATH + " not found");
            return;
        }

        int column = Application.systemLanguage == SystemLanguage.Japanese ? COLUMN_JAPANESE : COLUMN_ENGLISH;
        List<string> keyList = excelData.GetColumnDataList(COLUMN_KEY);
        List<string> valueList = excelData.GetColumnDataList(column);
        for (int i = 0; i < keyList.Count; i++)
        {
            _dataDict[keyList[i]] = valueList[i];
        }
    }

    /// <summary>
    /// Returns string.Empty for a key the table lacks.
    /// </summary>
    public string getDataByKey(string key)
    {
        string value;
        if (_dataDict.TryGetValue(key, out value))
        {
            return value;
        }
        return string.Empty;
    }
} // Class definition
