/*
 * Each frame sizes mainImage and the box collider to twice tran's x and y offset from this object,
 * so tran marks a corner: 3 right and 2 up gives 6 by 4.
 */
using UnityEngine;

public class Resize : MonoBehaviour
{
    public Transform tran;
    public Transform mainImage;
    public BoxCollider boxCol;
    public float x;
    public float y;


    private void Awake()
    {
        boxCol = GetComponent<BoxCollider>();
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        x = tran.position.x - transform.position.x;

        y = tran.position.y - transform.position.y;


        mainImage.localScale = new Vector3(x*2, y*2, 1);


        boxCol.size = new Vector3(x*2, y*2, 1);
    }
}
