/*
 * Drives a truck along a Catmull-Rom path through points over timeToReach seconds. BlastTruck ends
 * the run: barrels blast, the path tween stops, a blast effect shows for 2 seconds, the enemy is
 * swapped for a posed ragdoll thrown away from the first barrel, truck materials change, and
 * DataManager is told of success when isMissileOver is set. Reaching GameOverCollider first
 * reports failure and disables the truck.
 */
using DG.Tweening;
using UnityEngine;

public class TrackAI : MonoBehaviour
{
    private DataManager dataManager;

    public GameObject blast;
    public GameObject truck;

    public bool isMissileOver = true;

    public Transform[] points;

    public float timeToReach = 40f;

    public MeshRenderer[] truckMeshRenderer;
    public Material truckDestroyMaterial;
    public MetalBarrel[] barrels;
    public GameObject enemyObj;
    public GameObject enemyRagdoll;


    private Vector3[] pathPoints;


    private void Awake()
    {
        dataManager = DataManager.instance;
    }
    private void Start()
    {
        blast.SetActive(false);

        pathPoints = new Vector3[points.Length];

        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = points[i].position;
        }
        // Positions are read once here, so moving the point transforms later does not change the
        // route.
        transform.DOPath(pathPoints, timeToReach, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetLookAt(0);
    }

    private void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
        }


    }

    public void BlastTruck()
    {

        Debug.Log("Truck Blast");

        for (int i = 0; i < barrels.Length; i++)
        {
            barrels[i].Blast();
        }

        blast.SetActive(true);
        transform.DOKill();
        // Invoked by name, so the string must match BlastOver.
        Invoke("BlastOver", 2);

        EnemyReplace();


        for (int i = 0; i < truckMeshRenderer.Length; i++)
        {
            truckMeshRenderer[i].material = truckDestroyMaterial;

        }

        if (isMissileOver)
        dataManager.TruckMissionComplete();


        SoundManager.Instance.Play_Blast();
    }


    private void EnemyReplace()
    {
        Debug.Log("..Replace Enemy with Ragdoll..");
        enemyObj.SetActive(false);
        enemyRagdoll.SetActive(true);

        Transform mainRagdoll = null;
        // Direction runs from the first barrel to the ragdoll, so barrels needs at least one
        // entry.
        Vector3 forceDirection = enemyRagdoll.transform.position - barrels[0].transform.position;
        forceDirection = forceDirection.normalized;
        

        Transform[] ragdollParts = enemyRagdoll.GetComponentsInChildren<Transform>();

        // The true argument is needed because enemyObj was deactivated above; without it inactive
        // parts would be skipped and no bones posed.
        Transform[] enemyParts = enemyObj.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < ragdollParts.Length; i++)
        {
            for (int j = 0; j < enemyParts.Length; j++)
            {
                // Each ragdoll bone copies the pose of the first enemy part with the same name.
                if (enemyParts[j].name.CompareTo(ragdollParts[i].name) == 0)
                {
                    ragdollParts[i].position = enemyParts[j].position;
                    ragdollParts[i].rotation = enemyParts[j].rotation;

                    if (ragdollParts[i].name == "Bip001 Pelvis")
                    {
                        mainRagdoll = ragdollParts[i];
                    }
                    else if (ragdollParts[i].name == "genAssault_Hips")
                    {
                        mainRagdoll = ragdollParts[i];
                    }
                    else if (ragdollParts[i].name == "Hips")
                    {
                        mainRagdoll = ragdollParts[i];
                    }

                    break;
                }
            }
        }

       // Example: ragdoll at (0,0,10) and barrel at the origin give velocity (0,0,50). One of the
       // three hip names must match, or mainRagdoll stays null.
       mainRagdoll.GetComponent<Rigidbody>().velocity = forceDirection * 50f;

    }
    private void BlastOver()
    {
        blast.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("GameOverCollider"))
        {
            Debug.Log("---GameOver---");
            dataManager.TruckMissionFaild();
            transform.DOKill();
            gameObject.SetActive(false);
        }
    }
}
