using UnityEngine;

namespace BELDAFEN
{
    /// <summary>
    /// Collects objects under one shared root created on demand.
    /// </summary>
    public class X1Parent : MonoBehaviour
    {
        static Transform x1p;
        public static void ChildOfX1(Transform gameObj)
        {
            // Unity's bool check, so a root destroyed on scene change is made again.
            if (!x1p)
            {
                x1p = new GameObject("X1Parent").transform;
            }
            // Setting parent keeps the object's world position.
            gameObj.parent = x1p;
        }
    }
}
