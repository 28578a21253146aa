using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Fix for unity UI buttons not deselecting upon mouse exit
/// Based on : forum.unity3d.com/threads/clear-selected-ui-button-with-mouse-after-click.455145/
/// </summary>
[RequireComponent(typeof(Selectable))]
public class ButtonDeselectOnPointerExit : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDeselectHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!EventSystem.current.alreadySelecting)
        {
            // Select button that the mouse is now over
            EventSystem.current.SetSelectedGameObject(this.gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Deselect button that the mouse is no longer over, if no other input has selected it already
        if (!EventSystem.current.alreadySelecting && EventSystem.current.currentSelectedGameObject == this.gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        GetComponent<Selectable>().OnPointerExit(null);
    }
}
