using UnityEngine;

/// <summary>
/// Flips each gun independently, so guns that start in opposite states swap on every call.
/// </summary>
public class TestGun : MonoBehaviour
{
    public GameObject miniGun;
    public GameObject machineGun;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Change()
    {
        miniGun.SetActive(!miniGun.activeSelf);
        machineGun.SetActive(!machineGun.activeSelf);
    }
}
