using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using TMPro;

public class MenuLanguageSelection : MonoBehaviour
{
    public GameObject languagesMenuButtons;
    public GameObject languageButton;
    public GameObject backButton;
    public Menu menu;

    public void Awake()
    {
        GetLanguages();
        PopulateLanguageOptions();
        SaveManager.LoadLanguage();
    }

    //prints out available language options on the settings panel in the main/loading menu. The last button is for returning to the main/loading menu
    public void PopulateLanguageOptions()
    {
        for (int i = 0; i < GlobalReferences.numberOfLanguages; i++)
        {
            GameObject button = Instantiate(languageButton, languagesMenuButtons.transform);
            button.name = GlobalReferences.languageNames[i];
            button.GetComponentInChildren<TextMeshProUGUI>().text = GlobalReferences.languageNames[i];
            button.GetComponent<Button>().onClick.AddListener(() => LanguageSelect(button.transform.GetSiblingIndex()));
        }

        GameObject thisBack = Instantiate(backButton, languagesMenuButtons.transform);
        menu.languagesBack = thisBack.GetComponent<Button>();
        thisBack.GetComponent<MenuBack>().languageReload = true;
        thisBack.GetComponent<MenuBack>().panelsToDeactivate.Add(menu.languagesMenu);
        thisBack.GetComponent<MenuBack>().panelsToActivate.Add(menu.mainMenu);
        thisBack.GetComponent<MenuBack>().buttonToSelect = menu.continueButton;
        thisBack.GetComponent<MenuBack>().alternateButtonToSelect = menu.newGameButton;
    }

    //checks validity of a language option then changes the language for the entire game (stored in the "language" playerpref)
    public void LanguageSelect(int languageIndex)
    {
        if (CheckLanguageIsUsable(languageIndex))
        {
            Debug.Log(GlobalReferences.languageNames[languageIndex] + " is usable");
            SaveManager.SaveLanguagePreference(languageIndex + 1);
            GameObject backButton = GetComponentInChildren<MenuBack>().gameObject;
            backButton.GetComponentInChildren<TextMeshProUGUI>().text = backButton.GetComponentInChildren<MenuTextLocalisation>().GetText(backButton.GetComponentInChildren<MenuTextLocalisation>().menuTextIndex);
        }
        else
        {
            Debug.Log(GlobalReferences.languageNames[languageIndex] + " is not usable");
        }
    }

    //placeholder, could in future check whether chosen language pack actually exists etc
    private bool CheckLanguageIsUsable(int language)
    {
        return true;
    }

    //reads language names from the top row of the translations csv file to populate the language options
    private void GetLanguages()
    {
        GlobalReferences.languageNames.Clear();
        string line = string.Empty;
        string[] strArray = new string[2];
        using StreamReader sr = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-Menu - Language.csv"));
        while ((line = sr.ReadLine()) != null)
        {
            strArray = CSVParser.FormatCSV(line).Split(';');
            GlobalReferences.languageNames.Add(strArray[1].TrimStart('"').TrimEnd('"'));
        }
        GlobalReferences.numberOfLanguages = GlobalReferences.languageNames.Count;
    }
}
