/*
 * Lets the mouse drag this object across the world as seen by cam, either freely or locked to one
 * axis, and optionally clamped by marker transforms. On press, the cursor's world point, set to
 * the object's depth and locked axis, is stored as an offset from the object. Each drag frame
 * repeats that conversion, subtracts the offset so the grab point stays under the cursor, clamps,
 * and sets the position. isDrag is true from press to release.
 */
using UnityEngine;

namespace BELDAFEN
{
    public class Drag2D : MonoBehaviour
    {
        public enum DragType { Both, xAxis, yAxis }

        public Camera cam;
        public DragType type;

        [Header("---------------optional--------------")]
        public Transform minX;
        public Transform maxX;
        public Transform minY;
        public Transform maxY;

        [HideInInspector]
        public bool isDrag;

        Transform t;
        Vector3 clickOffset;

        void Awake()
        {
            t = transform;
        }

        void Start()
        {

        }

        void Update()
        {

        }

        void OnMouseDown()
        {
            isDrag = true;

            Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);

            p.z = t.position.z;
            if (type == DragType.xAxis)
            {
                p.y = t.position.y;
            }
            else if (type == DragType.yAxis)
            {
                p.x = t.position.x;
            }
            // Example: object at x 2 and click at x 2.5 give offset 0.5, so a cursor later at x 4
            // puts the object at 3.5 rather than snapping its pivot to the cursor.
            clickOffset = p - t.position;
        }

        void OnMouseDrag()
        {
            Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);

            p.z = t.position.z;
            if (type == DragType.xAxis)
            {
                p.y = t.position.y;
            }
            else if (type == DragType.yAxis)
            {
                p.x = t.position.x;
            }

            p -= clickOffset;

            // Each bound is optional and checked only on its own axis; if minX lies beyond maxX,
            // the max check runs later and wins.
            if (minX != null)
            {
                if (p.x < minX.position.x)
                {
                    p.x = minX.position.x;
                }
            }
            if (maxX != null)
            {
                if (p.x > maxX.position.x)
                {
                    p.x = maxX.position.x;
                }
            }
            if (minY != null)
            {
                if (p.y < minY.position.y)
                {
                    p.y = minY.position.y;
                }
            }
            if (maxY != null)
            {
                if (p.y > maxY.position.y)
                {
                    p.y = maxY.position.y;
                }
            }

            t.position = p;
        }

        void OnMouseUp()
        {
            isDrag = false;
        }
    }
}
