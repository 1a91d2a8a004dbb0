using UnityEngine;

/// <summary>
/// Pins the right hand IK goal to a target object at full weight.
/// </summary>
public class IKTest : MonoBehaviour
{

    public Animator animator;
    public Transform rightHandObj;

    void Start()
    {

    }


    void OnAnimatorIK(int layerIndex)
    {
        Debug.Log("test");
        // Unity applies IK goals only inside OnAnimatorIK, so they are set here.
        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
        animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
        animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
    }
}
