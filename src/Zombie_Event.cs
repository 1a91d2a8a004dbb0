/*
 * Callback that ends a zombie's hit state: depending on the controller's prevState, it clears the
 * hit and chase flags and switches the zombie to chasing (0) or attacking (1).
 */
using UnityEngine;

public class Zombie_Event : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//Call back Event: 좀비의 상태를 바꿔주는 함수
	public void Event_Hit()
	{
		// A prevState other than 0 or 1 leaves the flags and the current state unchanged.
		if (GetComponent<EnemyController_W>().prevState == 0) {
			Debug.Log ("Hit Complete ! Chase");
			GetComponent<EnemyController_W>().hitState_W.isExecuteOnce = false;
			GetComponent<EnemyController_W>().chaseState_W.isTargetSet = false;
			GetComponent<EnemyController_W>().currentState_W = GetComponent<EnemyController_W>().chaseState_W;
		
		} else if (GetComponent<EnemyController_W>().prevState == 1) {
			Debug.Log ("Hit Complete ! Attack");
			GetComponent<EnemyController_W>().hitState_W.isExecuteOnce = false;
			GetComponent<EnemyController_W>().chaseState_W.isTargetSet = false;
			GetComponent<EnemyController_W>().currentState_W = GetComponent<EnemyController_W>().attackState_W;
		}
	}
}
