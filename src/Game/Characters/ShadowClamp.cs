/*
 * Keeps a shadow at ground height y = 0 while its parent is above it, and lets it follow the
 * parent down below 0.
 */
using UnityEngine;

namespace Game.Characters
{
    public class ShadowClamp : MonoBehaviour
    {
        void Update()
        {
            // For example, a parent at y 2 gives 0, and a parent at y -3 gives -3.
            var clampedY = Mathf.Min(transform.parent.position.y, 0f);
            var position = transform.position;
            transform.position = new Vector3(position.x, clampedY, position.z);
        }
    }
}
