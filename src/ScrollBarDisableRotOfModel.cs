/*
*   Use this script with scroll bar and add this component
*   it's disabling touch cursor on model with will stop rotattion
*   of animations 
*/

using UnityEngine;
using UnityEngine.EventSystems; 

/// <summary>
/// Raises disableGUI while a scroll bar is pressed or dragged so touches on it do not rotate the
/// model behind it.
/// </summary>
public class ScrollBarDisableRotOfModel : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler
{
    public void OnBeginDrag(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = true;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = false;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // A release that ends a drag leaves the flag to OnEndDrag, so it is not cleared twice or
        // too early.
        if (!eventData.dragging)
        {
            GeneralGlobalVariables.disableGUI = false;
        }
    }
}
