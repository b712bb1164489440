// Stands in for Unity's event system (UnityEngine.EventSystems): the pointer/drag handler interfaces the
// game implements and the event data it reads. Nothing here raises events. Base types the game never
// names (UIBehaviour, IEventSystemHandler, BaseEventData) are left out.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        GameObject _pointerDrag;

        public GameObject pointerDrag { get { return _pointerDrag; } set { _pointerDrag = value; } }
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
