/*
 * Moves an on-screen cursor from stick or mouse input and tests it against UI elements. Each
 * frame, Update picks the input and scales it by screen width, frame time, moveSpeed and the saved
 * sensitivity. It adds the result to x and y, clamps them to the bounds and writes them to the
 * cursor's anchored position. rectOverlaps compares screen rectangles built from each element's
 * centre and scaled size.
 */
using UnityEngine.UI;
using UnityEngine;

public class ComputerCursor : MonoBehaviour
{
    [HideInInspector]
    public float x;
    [HideInInspector]
    public float y;

    public RectTransform cursor;
    private float moveX;
    private float moveY;

    private float leftStickX;
    private float rightStickX;

    private float leftStickY;
    private float rightStickY;

    public float moveSpeed = 0.5f;

    Vector2 startMousePos = new Vector2(0, 0);

    [Header("Bounds")]
    public float boundsTop = 13f;
    public float boundsBottom = -1f;
    public float boundsLeft = -20f;
    public float boundsRight = 20;

    void Update()
    {
        float width = Screen.width;

        if (InputReference.GetActiveController() == Rewired.ControllerType.Joystick) // if we have a controller plugged in joysticks
        {
            leftStickX = InputReference.GetHorizontalMovementInput();
            rightStickX = InputReference.GetHorizontalLookInput();

            // Whichever stick is pushed further drives the cursor, so either stick works; when
            // both are equal, the right stick wins.
            moveX = Mathf.Abs(leftStickX) > Mathf.Abs(rightStickX) ? leftStickX : rightStickX;

            leftStickY = InputReference.GetVerticalMovementInput();
            rightStickY = InputReference.GetVerticalLookInput();

            moveY = Mathf.Abs(leftStickY) > Mathf.Abs(rightStickY) ? leftStickY : rightStickY;
        }
        else // keep just using mouse, unless the controller has updated
        {
            moveX = InputReference.GetHorizontalLookInput() * 0.5f;
            moveY = InputReference.GetVerticalLookInput() * 0.5f;
        }

        // Grab the total horizontal movement
        if (moveX != 0)
        {
            // Both axes divide by screen width. For example, moveX 1 at width 1920, deltaTime
            // 0.016, moveSpeed 0.5 and sensitivity 1 adds about 0.0000042 to x.
            x += (moveX / width) * Time.deltaTime * moveSpeed * (PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetFloat("sensitivity") : 1);

            if (x < boundsLeft)
            {
                x = boundsLeft;
            }
            if (x > boundsRight)
            {
                x = boundsRight;
            }
        }

        // Grab the total vertical movement
        if (moveY != 0)
        {
            y += (moveY / width) * Time.deltaTime * moveSpeed * (PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetFloat("sensitivity") : 1);
            if (y < boundsBottom)
            {
                y = boundsBottom;
            }

            if (y > boundsTop)
            {
                y = boundsTop;
            }
        }

        cursor.anchoredPosition = new Vector2(x, y);
    }

    /// Checks if the cursor is overlapping the specified UI element
    public bool rectOverlaps(RectTransform UIElementToCheck)
    {
        Rect rect = RectTransformToScreenSpace(cursor);
        Rect uiRect = RectTransformToScreenSpace(UIElementToCheck);
        return (rect.Overlaps(uiRect));
    }

    /// Conversion algorithm to get corners based on RectTransform
    private Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        // The position is treated as the centre, so subtracting half the scaled size gives the
        // rectangle's minimum corner.
        return new Rect((Vector2)transform.position - (size * 0.5f), size);
    }
}
