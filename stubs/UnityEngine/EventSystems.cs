// Stands in for the Unity engine: the pointer event interfaces and data of the event system.
namespace UnityEngine.EventSystems {

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>Made by the host (Unity's takes an EventSystem), with the raycast it hit.</summary>
    public class PointerEventData {
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public struct RaycastResult {
        public GameObject gameObject { get; set; }
        public Vector3 worldPosition;
    }

}
