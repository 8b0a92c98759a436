/*
 * Loads a tab-separated table of localized strings for the device's system language when the type
 * initializes, then serves lookups by key and culture-aware number formatting. The static
 * constructor picks the language name and CultureInfo, loads the table through GetLocalizedAsset
 * and parses it into localeDictionary, which the getters read.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public static class LocalizationManager
{
    private const string localeTextFileKeyValueSeperator = "\t";
    private const string localeTextFileDataEncloser = "|";
    private const string resourcesLocaleFolder = "Locale/";

    /// <summary>
    /// Name of the SystemLanguage value, such as "French"; it prefixes every localized resource
    /// path.
    /// </summary>
    private static string localeLanguage;

    private static Dictionary<string, string> localeDictionary;
    private static CultureInfo cInfo = CultureInfo.InvariantCulture;


    static LocalizationManager()
    {
        cInfo = CultureInfo.InvariantCulture;
        localeLanguage = Application.systemLanguage.ToString();
        cInfo = GetCultureInfoFromLocale(Application.systemLanguage);
        var localizedCompleteAssetList = (TextAsset)GetLocalizedAsset("LocaleText.csv");
        if (localizedCompleteAssetList != null)
        {
            localeDictionary = new Dictionary<string, string>();
            string sanitizedCompleteString = localizedCompleteAssetList.text.Replace(localeTextFileKeyValueSeperator + '\n', string.Empty);
            // Each entry is read as |key|<tab>|value| plus a newline: splitting on "|\n" gives
            // "|key|\t|value", removing every "|" gives "key\tvalue", and splitting on the tab
            // yields key and value.
            string[] keyValueArrayList = sanitizedCompleteString.Split(new string[] { localeTextFileDataEncloser + '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < keyValueArrayList.Length; ++i)
            {
                keyValueArrayList[i] = keyValueArrayList[i].Replace(localeTextFileDataEncloser, string.Empty);
                var splitString = keyValueArrayList[i].Split(localeTextFileKeyValueSeperator.ToCharArray());
                // Keys must be unique, since Dictionary.Add throws on a repeated key; text after a
                // second tab in an entry is dropped.
                localeDictionary.Add(splitString[0], splitString[1]);
            }
        }
    }
	
    public static string CurrentLanguage
    {
        get
        {
            return localeLanguage;
        }
    }


    public static string FormatNumber(int _number)
    {
        // "#,#" groups thousands with the culture's separator: 1234567 gives "1,234,567" in en-US
        // and "1.234.567" in de-DE, while 0 gives an empty string.
        string formattedString = _number.ToString("#,#", cInfo);
        return formattedString;
    }

    // Run a blank Constructor that runs the static constructor to run all of the code at startup
    public static void Init()
    {
    }

    public static string GetLocalizedString(string keyString)
    {
        string localizedString = null;
        localeDictionary.TryGetValue(keyString, out localizedString);
        return localizedString;
    }

    public static UnityEngine.Object GetLocalizedAsset(string assetName)
    {
        var loadedAssetObject = Resources.Load(string.Format("{0}{1}_{2}", resourcesLocaleFolder, localeLanguage, assetName));
        // Debug builds only log the missing asset and return null; other builds retry the English
        // resource and return null only if that is missing too.
        if (loadedAssetObject == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError(String.Format("Asset \"{0}\" not found for language \"{1}\".", assetName, localeLanguage));
            }
            // If we aren't a debug build, we'll just load up the english version of an asset.
            else
            {
                loadedAssetObject = Resources.Load(string.Format("{0}{1}_{2}", resourcesLocaleFolder, "English", assetName));
            }
        }
        return loadedAssetObject;
    }

    public static void GetStringsWithKeyPrefix(string _prefix, out string[] keys, out string[] values, bool removePrefixesForKeys)
    {
        string processedKey;
        List<string> tempKeys = new List<string>();
        List<string> tempValues = new List<string>();
        foreach (var entry in localeDictionary)
        {
            if (entry.Key.StartsWith(_prefix))
            {
                // Remove(0, length) strips the prefix, so prefix "LVL_" turns "LVL_01" into "01".
                processedKey = removePrefixesForKeys ? entry.Key.Remove(0, _prefix.Length) : entry.Key;
                tempKeys.Add(processedKey);
                tempValues.Add(entry.Value);
            }
        }
        // keys[i] and values[i] come from the same entry, in dictionary enumeration order.
        keys = tempKeys.ToArray();
        values = tempValues.ToArray();
    }

    /// <summary>
    /// Maps five languages to specific cultures; any other language logs an error and yields
    /// InvariantCulture.
    /// </summary>
    private static CultureInfo GetCultureInfoFromLocale(SystemLanguage _locale)
    {
        CultureInfo cInfo = CultureInfo.InvariantCulture;
        string cultureInfoName = string.Empty;
        switch (_locale)
        {
            case SystemLanguage.English:
                cultureInfoName = "en-US";
                break;
            case SystemLanguage.French:
                cultureInfoName = "fr-FR";
                break;
            case SystemLanguage.German:
                cultureInfoName = "de-DE";
                break;
            case SystemLanguage.Spanish:
                cultureInfoName = "es-ES";
                break;
            case SystemLanguage.Italian:
                cultureInfoName = "it-IT";
                break;
            default:
                Debug.LogError("LocalizationManager cannot create a Cultureinfo for locale " + _locale.ToString());
                break;
        }
        if (!string.IsNullOrEmpty(cultureInfoName))
        {
            cInfo = new CultureInfo(cultureInfoName);
        }
        return cInfo;

    }
}
