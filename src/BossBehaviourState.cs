/*
 * Works like the monster state base but is bound to BossFSM and OverDorkBrain. A sensor string
 * looks up the next boss state in TransitionMap and asks the FSM to switch to it.
 */
using System.Collections.Generic;
using UnityEngine;
/////////////////
//
//
// THIS BEHAVIOUR IS ONLY FOR THE MAIN BOSS
//
//
/////////////////

public class BossBehaviourState : iState {
	public Dictionary<string, BossBehaviourState> TransitionMap;
	protected BossFSM Fsm;
	protected OverDorkBrain Brain;
    protected float StateDuration;
	public BossBehaviourState(BossFSM fsm, OverDorkBrain brain){
		TransitionMap = new Dictionary<string, BossBehaviourState>();
		Fsm = fsm;
		Brain = brain;
	}
    #region "Interface methods"
    public virtual void EnterState(){

	}
	public virtual void ExitState(){

	}
	public virtual void UpdateState(){

	}
    #endregion

	protected void ShowAllDictionaries()
    {
		foreach(var m in TransitionMap){
			Debug.Log("[" + GetType() +  "]" + "OnKey: " + m.Key + " State is: "  + m.Value);
		}
	}

    /// <summary>
    /// BossFSM calls this after all fifteen boss states are built, so entries may point at any of
    /// them.
    /// </summary>
    public virtual void InitializeTransitionMap()
    {

    }

	public virtual void SensorTriggered(string s){
		// An unmapped sensor name leaves the boss in its current state.
		if(TransitionMap.ContainsKey(s))
			Fsm.ChangeState(TransitionMap[s]);
	}
}
