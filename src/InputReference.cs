using Rewired;

public static class InputReference {

    /// <summary>
    /// Using the standard provided by Rewired, the reference ID is set to 0.
    /// This is to make sure that all scenes have a reference ID that lines up 1:1 with the Rewired package.
    /// For setting this in a scene, execute it in Awake().
    /// </summary>
    static int playerId = 0;

    /// <summary>
    /// Unity Rewired Player object to query player input controls.
    /// </summary>
    public static Player player;

    /// <summary>
    /// Retrieves player ID.
    /// </summary>
    public static void GetPlayerID()
    {
        player = ReInput.players.GetPlayer(playerId);
    }

    /// <summary>
    /// Used to check what kind of controller type is used.
    /// </summary>
    /// <returns></returns>
    public static ControllerType GetActiveController()
    {
        ControllerType type = ControllerType.Mouse;
        Controller lastController = player.controllers.GetLastActiveController();

        if (lastController is null)
        {
            type = ControllerType.Mouse;
        }
        else if (lastController.type == ControllerType.Joystick)
        {
            type = ControllerType.Joystick;
        }
        else if (lastController.type == ControllerType.Keyboard || lastController.type == ControllerType.Mouse)
        {
            type = ControllerType.Keyboard;
        }

        return type;
    }

    #region Button Input constants
    public static string Interact = "INTERACT CONTINUE";
    public static string Cancel = "CANCEL";
    public static string LookHorizontal = "LOOK HORIZONTAL";
    public static string LookVertical = "LOOK VERTICAL";
    public static string HorizontalMovement = "SIDEWAYS MOVEMENT";
    public static string VerticalMovement = "FORWARD MOVEMENT";
    public static string OpenMenu = "OPEN MENU";
    public static string ShowSubtitles = "SHOW HIDE SUBTITLES";
    public static string UINavigationHorizontal = "UI NAVIGATION HORIZONTAL";
    public static string UINavigationVertical = "UI NAVIGATION VERTICAL";
    #endregion

    #region Button presses
    public static bool HasPressedInteract()
    {
        bool press = false;

        if (player.GetButtonDown(Interact))
        {
            press = true;
        }
        return press;
    }

    public static bool HasPressedCancel()
    {
        bool press = false;

        if (player.GetButtonDown(Cancel)) 
        {
            press = true;
        }
        return press;
    }
    #endregion

    #region Horizontal and vertical look inputs
    public static float GetHorizontalLookInput()
    {
        return player.GetAxis(LookHorizontal);
    }

    public static float GetVerticalLookInput()
    {
        return player.GetAxis(LookVertical);
    }
    #endregion

    #region Movement inputs
    public static float GetHorizontalMovementInput()
    {
        return player.GetAxis(HorizontalMovement);
    }

    public static float GetVerticalMovementInput()
    {
        return player.GetAxis(VerticalMovement);
    }

    #endregion

    public static bool HasPressedOpenMenu()
    {
        bool press = false; 

        if (player.GetButtonDown(OpenMenu))
        {
            press = true;
        }
        return press;
    }

    public static bool HasPressedShowSubtitles()
    {
        bool press = false;

        if (player.GetButtonDown(ShowSubtitles))
        {
            press = true;
        }
        return press;
    }

}
