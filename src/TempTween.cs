/*
 * At start, copies the positions of path's transforms and moves this object through them along a
 * Catmull-Rom DOTween path lasting 10 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class TempTween : MonoBehaviour
{
    public Transform[] path;

    private Vector3[] pathPoints;

    void Start()
    {
        pathPoints = new Vector3[path.Length];

        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = path[i].position;
        }
        transform.DOPath(pathPoints, 10, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetLookAt(0);
    }

    void Update()
    {
        
    }
}
