/*
 * Lazily creates one shared X1Parent root, again if it was destroyed, and reparents given
 * transforms under it.
 */
using UnityEngine;

namespace BELDAFEN
{
    public class X1Parent : MonoBehaviour
    {
        static Transform root;
        public static void ChildOfX1(Transform gameObj)
        {
            if (!root)
            {
                root = new GameObject("X1Parent").transform;
            }
            gameObj.parent = root;
        }
    }
}
