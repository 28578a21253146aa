/*
 * Drives an in-game email screen. Start reads the localised text of four emails from a CSV in
 * StreamingAssets. Interact pauses the game and swaps the game UI for the email canvas. After a
 * one-second delay, Update matches the computer cursor against the logout and email rectangles,
 * selecting the hit button and clicking it on interact. A clicked email calls UpdateEmailView,
 * which fills the reading pane and marks the email read. LogOut closes the screen, restores
 * controls, shows a memory if email index 3 was read, fades the tagged objects and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using TMPro;
using System.IO;
using UnityEngine.EventSystems;
using FMODUnity;

public class ComputerEmail : InteractableObject
{
    public PauseMenu pauseMenu;
    public Canvas emails;
    public Canvas gameUI;
    public TextMeshProUGUI fromText;
    public TextMeshProUGUI subjectText;
    public TextMeshProUGUI toText;
    public TextMeshProUGUI sentText;
    public TextMeshProUGUI emailText;
    public Button logOut;
    public List<Button> emailButtons = new List<Button>();
    public RectTransform logoutRect;
    public List<RectTransform> emailRectTransforms = new List<RectTransform>();
    public DisplayMemories_FPC displayMemories;
    public int memoryToDisplay = 0;

    [Header("Emails")]
    public List<TextMeshProUGUI> emailTMPFrom = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> emailTMPSubject = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> emailTMPSent = new List<TextMeshProUGUI>();
    public List<Image> emailReadIcon = new List<Image>();
    public Sprite readIcon;
    FirstPersonController fpc;
    [HideInInspector]
    List<bool> lookedAt = new List<bool> { false, false, false, false };
    public TextMeshProUGUI archiveText;
    public int archiveInt = 4;
    public GameObject[] fadeMaterials;
    [HideInInspector]
    public string tagName;

    [Header("CSV")]
    public List<string> fromStrings = new List<string>();
    public List<string> subjectStrings = new List<string>();
    public List<string> timestampStrings = new List<string>();
    public List<string> contentStrings = new List<string>();
    public ComputerTextLocalisation computerTextLocalisation;

    [Header("Save Manager")]
    public bool saveFTG = false;
    public FTGObjects FTGobject = new FTGObjects();

    public ComputerCursor computerCursor;
    /// <summary>
    /// False for the first second after Interact and from LogOut on, so Update drives the buttons
    /// only while the screen is open and settled.
    /// </summary>
    bool canClickAgainAfterInteract;

    void Start()
    {
        fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
        tagName = gameObject.tag;
        CheckForFadeOnStart();
        ReadEmailsCSV();
    }

    public void ReadEmailsCSV()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "BIF-Emails - Data.csv");
        StreamReader reader = new StreamReader(path);

        string line = string.Empty;
        string[] rowSplit = new string[GlobalReferences.numberOfLanguages + 1];
        // Discards the header row before the 16 data rows.
        line = reader.ReadLine();

        //For each email
        for (int i = 0; i < 4; i++)
        {
            //for each email parameter
            for (int j = 0; j < 4; j++)
            {
                line = reader.ReadLine();
                // Columns are split on ';' after CSVParser formatting, and the current language
                // picks the column; the Split result replaces the array allocated above.
                rowSplit = CSVParser.FormatCSV(line).Split(';');

                if (j == 0)
                {
                    // Surrounding quotes are trimmed. Values are appended, so list index equals
                    // email number only while the lists start empty.
                    fromStrings.Add(rowSplit[GlobalReferences.language].TrimStart('\"').TrimEnd('\"'));
                }
                else if (j == 1)
                {
                    subjectStrings.Add(rowSplit[GlobalReferences.language].TrimStart('\"').TrimEnd('\"'));
                }
                else if (j == 2)
                {
                    timestampStrings.Add(rowSplit[GlobalReferences.language].TrimStart('\"').TrimEnd('\"'));
                }
                else if (j == 3)
                {
                    contentStrings.Add(rowSplit[GlobalReferences.language].TrimStart('\"').TrimEnd('\"'));
                }
            }
        }
        reader.Close();
    }

    /// <summary>
    /// With saveFTG set and the PlayerPrefs key from FTGobject present, objects sharing this tag
    /// that have a FadeToGrey start fading at once.
    /// </summary>
    public void CheckForFadeOnStart()
    {
        if (saveFTG && PlayerPrefs.HasKey(FTGobject.ToString()))
        {
            fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
            foreach (GameObject g in fadeMaterials)
            {
                if (g.GetComponent<FadeToGrey>() != null)
                {
                    g.GetComponent<FadeToGrey>().StartFade(g.GetComponent<FadeToGrey>().rate);
                }
            }
        }
    }

    public override void Interact()
    {
        // Starts the one-second input block before the screen opens, so a press right at opening
        // clicks nothing.
        StartCoroutine(canClickAgain());
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        pauseMenu.canPause = false;
        emails.gameObject.SetActive(true);
        gameUI.gameObject.SetActive(false);
        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.LogOn, gameObject);
    }

    IEnumerator canClickAgain()
    {
        canClickAgainAfterInteract = false;
        yield return new WaitForSeconds(1);
        canClickAgainAfterInteract = true;
    }

    public void Update()
    {
        if (canClickAgainAfterInteract)
        {
            // The else-if order gives logout priority over the emails where rectangles overlap,
            // and only the first hit rectangle is selected each frame.
            if (computerCursor.rectOverlaps(logoutRect))
            {
                logOut.Select();
                if (InputReference.HasPressedInteract())
                {
                    logOut.onClick.Invoke();
                }
            }
            else if (computerCursor.rectOverlaps(emailRectTransforms[0]))
            {
                emailButtons[0].Select();
                if (InputReference.HasPressedInteract())
                {
                    emailButtons[0].onClick.Invoke();
                }
            }
            else if (computerCursor.rectOverlaps(emailRectTransforms[1]))
            {
                emailButtons[1].Select();
                if (InputReference.HasPressedInteract())
                {
                    emailButtons[1].onClick.Invoke();
                }
            }
            else if (computerCursor.rectOverlaps(emailRectTransforms[2]))
            {
                emailButtons[2].Select();
                if (InputReference.HasPressedInteract())
                {
                    emailButtons[2].onClick.Invoke();
                }
            }
            else if (computerCursor.rectOverlaps(emailRectTransforms[3]))
            {
                emailButtons[3].Select();
                if (InputReference.HasPressedInteract())
                {
                    emailButtons[3].onClick.Invoke();
                }
            }
            else
            {
                // With the cursor over nothing, the selection is cleared so no button stays
                // highlighted.
                if (emails.gameObject.activeSelf)
                {
                    EventSystem eventSystem = EventSystem.current;
                    eventSystem.SetSelectedGameObject(null);
                }
            }
        }
    }

    public void LogOut()
    {
        // Stops Update from driving the buttons once the canvas is hidden.
        canClickAgainAfterInteract = false;
        AudioManager.instance.PlayOneShot(AudioManager.Events.MouseClick);
        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.LogOff, gameObject);

        fpc.GetComponent<PlayerDetectAndInteract>().ObjectCooldown();
        // Resets the camera's local rotation, then re-inits mouse look from the current player and
        // camera transforms.
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = new Quaternion(-0.25f, 0, 0, -1);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
        emails.gameObject.SetActive(false);
        gameUI.gameObject.SetActive(true);
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        if (lookedAt[3] == true)
        {
            displayMemories.memoryDisplay(memoryToDisplay, true, 0.2f);
        }
        fadeMaterials = GameObject.FindGameObjectsWithTag("ComputerEmail");
        foreach (GameObject g in fadeMaterials)
        {
            // Only objects tagged ComputerEmail whose material _Cutoff is exactly 0 start fading;
            // ones with a non-zero cutoff are left as they are.
            if (g.GetComponent<FadeToGrey>() != null && g.GetComponent<Renderer>().material.GetFloat("_Cutoff") == 0)
            {
                g.GetComponent<FadeToGrey>().StartFade(g.GetComponent<FadeToGrey>().rate);
            }
        }
        // CheckForFadeOnStart looks for a PlayerPrefs key built from this same FTGobject.
        if (saveFTG)
        {
            SaveManager.Save_FTGObject(FTGobject);
        }
    }

    /// <summary>
    /// emailNumber (0 to 3) indexes every list here, so each list must hold at least emailNumber+1
    /// entries.
    /// </summary>
    public void UpdateEmailView(int emailNumber)
    {
        AudioManager.instance.PlayOneShot(AudioManager.Events.MouseClick);

        //Match Font Style of Button
        emailText.fontStyle = FontStyles.Normal;

        // Header lines join a localised label fetched by key with the CSV value for the email; the
        // body uses the CSV content as it is.
        fromText.text = computerTextLocalisation.GetText("14") + " " + fromStrings[emailNumber];
        subjectText.text = computerTextLocalisation.GetText("16") + " " + subjectStrings[emailNumber];
        toText.text = computerTextLocalisation.GetText("21");
        sentText.text = computerTextLocalisation.GetText("17") + " " + timestampStrings[emailNumber];
        emailText.text = contentStrings[emailNumber];
        // The list entry's from, subject and sent texts go to normal style and its icon to
        // readIcon, marking it read.
        emailTMPFrom[emailNumber].fontStyle = FontStyles.Normal;
        emailTMPSubject[emailNumber].fontStyle = FontStyles.Normal;
        emailTMPSent[emailNumber].fontStyle = FontStyles.Normal;
        emailReadIcon[emailNumber].sprite = readIcon;
        lookedAt[emailNumber] = true;
    }
}
