/*
 * Lazily fetches and caches the Terrain component that RequireComponent keeps on this GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(Terrain))]
public class TerrainTools : MonoBehaviour {

    private Terrain _terrain;
    public Terrain Terrain {
        get {
            // Unity's overloaded null check also re-fetches when the cached component was
            // destroyed.
            if (_terrain == null)
            {
                _terrain = GetComponent<Terrain>();
            }

            return _terrain;
        }

    }

}
