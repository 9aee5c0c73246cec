/*
 * Forwards UI pointer events on this plane to InputManager as world positions taken from the event
 * raycast. Press and drag events whose raycast hit another object are ignored. The last accepted
 * position is cached, so a release is always forwarded even when the pointer has left the plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Slots {

    public class InputPlane : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

        public InputManager inputManager;
        private Vector3 previousPosition = Vector3.zero;

        public void OnPointerDown(PointerEventData eventData) {
            RaycastResult raycast = eventData.pointerCurrentRaycast;
            if (raycast.gameObject == gameObject) {
                Vector3 position = raycast.worldPosition;
                previousPosition = position;
                inputManager.PointerDown(position);
            }
        }

        public void OnDrag(PointerEventData eventData) {
            RaycastResult raycast = eventData.pointerCurrentRaycast;
            if (raycast.gameObject == gameObject) {
                Vector3 position = raycast.worldPosition;
                previousPosition = position;
                inputManager.PointerMove(position);
            }
        }

        public void OnPointerUp(PointerEventData eventData) {
            RaycastResult raycast = eventData.pointerCurrentRaycast;
            if (raycast.gameObject == gameObject) {
                Vector3 position = raycast.worldPosition;
                inputManager.PointerUp(position);
            } else {
                // A release off the plane reuses the last press or drag position, so InputManager
                // can still end the swipe and clear its marker.
                inputManager.PointerUp(previousPosition);
            }
        }
    }

}
