// The menu canvas that the title screen ("Loading") and the in-game pause menu share: Menu with every panel
// and button its fields name, the option controls wired to their handlers, MenuSetPlayerPrefs and ResetOptions.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>Rows of BIF-Menu - Data.csv that the menu labels read.</summary>
    public enum MenuText
    {
        /// <summary>
        /// Continue starts at 1 and each later member counts on from it, so TextExample is 35. The
        /// values are cast to int and passed as text rows, so inserting a member shifts every row
        /// after it.
        /// </summary>
        Continue = 1, NewGame, Settings, Languages, Credits, Quit, Back, Audio, Graphics, Controls, ResetOptions,
        Volume, AudioSubtitles, Quality, FullScreen, TextSize, HighContrast, TextSpeed, Sensitivity, InvertX, InvertY,
        SpecialThanks, Attributions, AreYouSure, Yes, No, Begin, DeveloperCommentary, Loading, Resume, ExitToMainMenu,
        CreditsText, SpecialThanksText, AttributionsText, TextExample
    }

    /// <summary>
    /// MenuParts carries the components MenuCanvas creates back to its caller, so the caller can
    /// reach them without looking them up.
    /// </summary>
    public class MenuParts
    {
        public Menu menu;
        public MenuSetPlayerPrefs prefs;
        public Sensitivity sensitivity;
        public MenuControls controls;
        public TextSizeAndContrast text;
        public TextSpeed textSpeed;
        public AudioSubtitles audioSubtitles;
    }

    /// <summary>
    /// This wrapper only casts the label to its row number for Build.Button.
    /// </summary>
    static Button MenuButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick, MenuText label, bool active = true)
    {
        return Build.Button(name, parent, onClick, (int)label, active);
    }

    /// <summary>The option handlers sit on an object of their own that stays active, so the game's FindObjectOfType finds them while the menu is closed.</summary>
    static MenuParts MenuCanvas(bool inGame)
    {
        MenuParts parts = new MenuParts();
        GameObject canvas = Build.Obj("UICanvasMainMenu");
        canvas.Add<Canvas>();
        Menu menu = parts.menu = canvas.Add<Menu>();
        menu.UICanvasMainMenu = canvas.GetComponent<Canvas>();
        // MenuOptions is built with no parent, so it sits apart from the canvas.
        GameObject options = Build.Obj("MenuOptions");

        // main menu
        menu.mainMenu = Build.Obj("mainMenu", canvas);
        // Only one pair of main-menu fields is set, depending on inGame. settingsBack below relies
        // on this: in game it selects resumeButton, with newGameButton, left unset here, as its
        // alternate.
        if (inGame)
        {
            menu.resumeButton = MenuButton("resumeButton", menu.mainMenu, () => menu.ResumeButton(false), MenuText.Resume);
            menu.exitToMainButton = MenuButton("exitToMainButton", menu.mainMenu, menu.ExitToMainMenu, MenuText.ExitToMainMenu);
        }
        else
        {
            menu.continueButton = MenuButton("continueButton", menu.mainMenu, menu.ContinueButton, MenuText.Continue);
            menu.newGameButton = MenuButton("newGameButton", menu.mainMenu, menu.NewGameAreYouSure, MenuText.NewGame);
        }
        Button settingsButton = MenuButton("settingsButton", menu.mainMenu, menu.SettingsButton, MenuText.Settings);
        // The languages button is built inactive in game.
        Button languagesButton = MenuButton("languagesButton", menu.mainMenu, menu.LanguagesButton, MenuText.Languages, !inGame);
        menu.creditsButton = MenuButton("creditsButton", menu.mainMenu, menu.CreditsButton, MenuText.Credits);
        MenuButton("quitButton", menu.mainMenu, menu.QuitButton, MenuText.Quit);

        // photos of finished memories: shown on the title menu, and in the house where memory objects show them
        MenuPhotos photos = Build.Obj<MenuPhotos>("MenuPhotos", menu.mainMenu);
        // The photo slots photo0 to photo4 are made inactive under MenuPhotos.
        for (int i = 0; i < 5; i++) photos.photos.Add(Build.Obj("photo" + i, photos.gameObject, false));

        // are you sure (before a new game)
        menu.newGameAreYouSureMenu = Build.Obj("newGameAreYouSureMenu", canvas, false);
        Build.MenuText("areYouSureText", menu.newGameAreYouSureMenu, (int)MenuText.AreYouSure);
        // Yes hides the confirmation and starts the new game, while No hides it and shows the main
        // menu again.
        menu.areYouSureYesButton = MenuButton("areYouSureYesButton", menu.newGameAreYouSureMenu, () => { menu.newGameAreYouSureMenu.SetActive(false); menu.NewGameButton(); }, MenuText.Yes);
        menu.areYouSureNoButton = MenuButton("areYouSureNoButton", menu.newGameAreYouSureMenu, () => { menu.newGameAreYouSureMenu.SetActive(false); menu.mainMenu.SetActive(true); }, MenuText.No);

        // settings and its three panels
        menu.settingsMenu = Build.Obj("settingsMenu", canvas, false);
        menu.audioMenu = Build.Obj("audioMenu", canvas, false);
        menu.graphicsMenu = Build.Obj("graphicsMenu", canvas, false);
        menu.controlsMenu = Build.Obj("controlsMenu", canvas, false);
        // settingsController is the Audio button, and each BackToOptions hands it over as the
        // button to select on return.
        menu.settingsController = MenuButton("audioButton", menu.settingsMenu, () => { menu.audioMenu.SetActive(true); menu.settingsMenu.SetActive(false); }, MenuText.Audio);
        MenuButton("graphicsButton", menu.settingsMenu, () => { menu.graphicsMenu.SetActive(true); menu.settingsMenu.SetActive(false); }, MenuText.Graphics);
        MenuButton("controlsButton", menu.settingsMenu, () => { menu.controlsMenu.SetActive(true); menu.settingsMenu.SetActive(false); }, MenuText.Controls);
        // The reset button is built with no click handler, because ResetOptions does not exist
        // yet; its listener is added once it does.
        Button resetButton = MenuButton("resetOptionsButton", menu.settingsMenu, null, MenuText.ResetOptions);
        menu.settingsBack = BackButton("settingsBack", menu.settingsMenu, menu.settingsMenu, menu.mainMenu, inGame ? menu.resumeButton : menu.continueButton, menu.newGameButton);

        ResetOptions reset = menu.resetOptions = canvas.Add<ResetOptions>();
        reset.resetOptionsButton = resetButton;
        reset.backButton = menu.settingsBack;
        resetButton.onClick.AddListener(reset.ResetOptionsButton);
        MenuSetPlayerPrefs prefs = parts.prefs = canvas.Add<MenuSetPlayerPrefs>();
        // ResetOptions works through the MenuSetPlayerPrefs instance, which collects each slider
        // and toggle below.
        reset.menu = prefs;

        // audio: volume and audio subtitles
        SetVCA vca = options.Add<SetVCA>();
        Volume volume = options.Add<Volume>();
        AudioSubtitles subtitles = parts.audioSubtitles = options.Add<AudioSubtitles>();
        Build.MenuText("volumeText", menu.audioMenu, (int)MenuText.Volume);
        // One slider is shared by the prefs, the VCA setter and Volume, and every change calls
        // both SetVCAVolume and AdjustVolume.
        prefs.audioVolume = vca.slider = volume.vol = Build.Slider("audioVolume", menu.audioMenu, 0, 1, 1, v => { vca.SetVCAVolume(); volume.AdjustVolume(); });
        Build.MenuText("audioSubtitlesText", menu.audioMenu, (int)MenuText.AudioSubtitles);
        prefs.audioSubtitles = subtitles.audioSubToggle = Build.Toggle("audioSubtitles", menu.audioMenu, false, on => subtitles.AudioSubsToggle());
        vca.VCA = AudioManager.VCA.MasterVCA;
        // Each handler's resetOptions field holds the reset Button, not the ResetOptions
        // component.
        vca.resetOptions = volume.resetOptions = subtitles.resetOptions = resetButton;
        menu.audioBack = BackToOptions("audioBack", menu.audioMenu, menu, reset);

        // graphics: quality, full screen, text size, contrast and speed
        GraphicsQuality quality = options.Add<GraphicsQuality>();
        FullScreen fullScreen = options.Add<FullScreen>();
        TextSizeAndContrast text = parts.text = options.Add<TextSizeAndContrast>();
        Build.MenuText("qualityText", menu.graphicsMenu, (int)MenuText.Quality);
        // The top of the range is QualitySettings.names.Length - 1, so the slider spans every
        // quality level index. For example, six levels give 0 to 5, and wholeNumbers keeps it on
        // whole indices.
        prefs.graphicsQuality = quality.slider = Build.Slider("graphicsQuality", menu.graphicsMenu, 0, QualitySettings.names.Length - 1, 3, v => quality.ChangeGQ());
        quality.slider.wholeNumbers = true;
        Build.MenuText("fullScreenText", menu.graphicsMenu, (int)MenuText.FullScreen);
        prefs.fullScreen = fullScreen.fullScreenToggle = Build.Toggle("fullScreen", menu.graphicsMenu, true, on => fullScreen.ChangeFullScreen());
        Build.MenuText("textSizeText", menu.graphicsMenu, (int)MenuText.TextSize);
        prefs.textSize = text.textSizeSlider = Build.Slider("textSize", menu.graphicsMenu, 24, 72, 48, v => text.ChangeTextSize());
        Build.MenuText("highContrastText", menu.graphicsMenu, (int)MenuText.HighContrast);
        prefs.highContrast = text.highContrastToggle = Build.Toggle("highContrast", menu.graphicsMenu, false, on => text.ChangeTextContrast());
        text.textSizeExample = Build.MenuText("textSizeExample", menu.graphicsMenu, (int)MenuText.TextExample);
        // Unlike the other option handlers, TextSpeed is added to the canvas rather than to
        // MenuOptions.
        TextSpeed speed = parts.textSpeed = canvas.Add<TextSpeed>();
        // read as the example's time counts down from 1 to 0: the example fades out
        speed.fadeOut = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        Build.MenuText("textSpeedText", menu.graphicsMenu, (int)MenuText.TextSpeed);
        speed.slider = Build.Slider("textSpeed", menu.graphicsMenu, 8, 32, 16, v => speed.ChangeTextSpeed());
        // TextSpeed drives the same example label that the text-size slider and contrast toggle
        // change.
        speed.text = text.textSizeExample.gameObject;
        speed.adjustSliderText = text.textSizeExample;
        // All graphics handlers share the reset button.
        quality.resetOptions = fullScreen.resetOptions = text.resetOptions = speed.resetOptions = resetButton;
        menu.graphicsBack = BackToOptions("graphicsBack", menu.graphicsMenu, menu, reset);

        // controls: sensitivity and inverted look
        Sensitivity sensitivity = parts.sensitivity = options.Add<Sensitivity>();
        MenuControls controls = parts.controls = options.Add<MenuControls>();
        Build.MenuText("sensitivityText", menu.controlsMenu, (int)MenuText.Sensitivity);
        prefs.sensitivity = sensitivity.sens = Build.Slider("sensitivity", menu.controlsMenu, 0.5f, 5, 2, v => sensitivity.ChangeSensitivity());
        Build.MenuText("invertXText", menu.controlsMenu, (int)MenuText.InvertX);
        prefs.invertX = controls.invertXToggle = Build.Toggle("invertX", menu.controlsMenu, false, on => controls.InvertX());
        Build.MenuText("invertYText", menu.controlsMenu, (int)MenuText.InvertY);
        prefs.invertY = controls.invertYToggle = Build.Toggle("invertY", menu.controlsMenu, false, on => controls.InvertY());
        // The controls handlers get the same reset button as the audio and graphics ones.
        sensitivity.resetOptions = controls.resetOptions = resetButton;
        menu.controlsBack = BackToOptions("controlsBack", menu.controlsMenu, menu, reset);

        // languages: MenuLanguageSelection makes a button per language and the back button
        menu.languagesMenu = Build.Obj("languagesMenu", canvas, false);
        GameObject languageButtons = Build.Obj("languagesMenuButtons", menu.languagesMenu);
        // Both prefabs are built with no parent and no click action, then handed to
        // Engine.MakeAsset. The back prefab's MenuBack listener is wired on the prefab itself.
        GameObject languageButton = Build.Button("languageButton", null, null).gameObject;
        Build.Text("languageButtonText", languageButton);
        GameObject backPrefab = Build.Button("languagesBack", null, null, (int)MenuText.Back).gameObject;
        MenuBack prefabBack = backPrefab.Add<MenuBack>();
        backPrefab.GetComponent<Button>().onClick.AddListener(prefabBack.BackButton);
        Engine.MakeAsset(languageButton);
        Engine.MakeAsset(backPrefab);
        // Only the title menu gets a language selector; in game the languages panel has none, and
        // its button is hidden.
        if (!inGame)
        {
            // on the buttons' parent, so that each button's sibling index is its language
            MenuLanguageSelection languages = languageButtons.Add<MenuLanguageSelection>();
            languages.languagesMenuButtons = languageButtons;
            languages.languageButton = languageButton;
            languages.backButton = backPrefab;
            languages.menu = menu;
        }

        // credits, with special thanks and attributions over it
        menu.creditsMenu = Build.Obj("creditsMenu", canvas, false);
        Build.MenuText("creditsText", menu.creditsMenu, (int)MenuText.CreditsText);
        menu.specialThanksMenu = Build.Obj("specialThanksMenu", canvas, false);
        Build.MenuText("specialThanksText", menu.specialThanksMenu, (int)MenuText.SpecialThanksText);
        menu.attributionsMenu = Build.Obj("attributionsMenu", canvas, false);
        Build.MenuText("attributionsText", menu.attributionsMenu, (int)MenuText.AttributionsText);
        // These buttons only activate their panel and leave creditsMenu active beneath it.
        MenuButton("specialThanksButton", menu.creditsMenu, () => menu.specialThanksMenu.SetActive(true), MenuText.SpecialThanks);
        MenuButton("attributionsButton", menu.creditsMenu, () => menu.attributionsMenu.SetActive(true), MenuText.Attributions);
        // Closing credits reopens the main menu and selects the credits button. The two sub-panels
        // pass null for open, so they only close themselves and select creditsBack.
        menu.creditsBack = BackButton("creditsBack", menu.creditsMenu, menu.creditsMenu, menu.mainMenu, menu.creditsButton, menu.creditsButton);
        menu.specialThanksBack = BackButton("specialThanksBack", menu.specialThanksMenu, menu.specialThanksMenu, null, menu.creditsBack, menu.creditsBack);
        menu.attributionsBack = BackButton("attributionsBack", menu.attributionsMenu, menu.attributionsMenu, null, menu.creditsBack, menu.creditsBack);

        // CheckReset runs last, once every handler has its reset button and every control exists.
        reset.CheckReset();
        return parts;
    }

    /// <summary>
    /// The closing panel is always listed, while the panel to open is added only when it is not
    /// null. The alternate button is stored next to the primary selection.
    /// </summary>
    static Button BackButton(string name, GameObject parent, GameObject close, GameObject open, Button select, Button alternate)
    {
        Button b = MenuButton(name, parent, null, MenuText.Back);
        MenuBack back = b.gameObject.Add<MenuBack>();
        back.panelsToDeactivate.Add(close);
        if (open != null) back.panelsToActivate.Add(open);
        back.buttonToSelect = select;
        back.alternateButtonToSelect = alternate;
        b.onClick.AddListener(back.BackButton);
        return b;
    }

    /// <summary>
    /// Back from an options panel leaves parent and returns to the settings menu, selecting
    /// settingsController and passing the ResetOptions instance along.
    /// </summary>
    static Button BackToOptions(string name, GameObject parent, Menu menu, ResetOptions reset)
    {
        Button b = MenuButton(name, parent, null, MenuText.Back);
        MenuBackToOptions back = b.gameObject.Add<MenuBackToOptions>();
        back.currentMenu = parent;
        back.optionsMenu = menu.settingsMenu;
        back.optionsController = menu.settingsController;
        back.resetOptions = reset;
        b.onClick.AddListener(back.BackButton);
        return b;
    }
}
