/*
 * Shows only the gun chosen by DataManager.instance.currentSurvivalGun and hands its animator and
 * muzzle flash to the PlayerController on the same object.
 */
using UnityEngine;

public class SurvivalGunManager : MonoBehaviour
{
    public GameObject[] guns;
    public Animator[] animController;
    public GameObject[] muzzleFlash;

    // Use this for initialization
    void Start()
    {
        SetActiveOff();
        // The stored number starts at 1, so gun 1 uses index 0 in all three arrays, which must
        // stay aligned.
        guns[DataManager.instance.currentSurvivalGun - 1].SetActive(true);
        GetComponent<PlayerController>().animGun = animController[DataManager.instance.currentSurvivalGun - 1];
        GetComponent<PlayerController>().muzzleFlash = muzzleFlash[DataManager.instance.currentSurvivalGun - 1];
    }

    // Update is called once per frame
    void Update()
    {

    }


    void SetActiveOff()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
        }

        for (int i = 0; i < muzzleFlash.Length; i++)
        {
            muzzleFlash[i].SetActive(false);
        }
    }
}
