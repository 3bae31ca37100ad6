/*
 * Base state for the standard monster FSM. Each state maps sensor names to sibling states, and a
 * triggered sensor switches the FSM to the mapped state.
 */
using System.Collections.Generic;
using UnityEngine;

public class BehaviourState: iState {
	public Dictionary<string, BehaviourState> TransitionMap;
	protected StandardFSM Fsm;
	protected MonsterBrain Brain;
    protected float StateDuration;
	public BehaviourState(StandardFSM fsm, MonsterBrain brain){
		TransitionMap = new Dictionary<string, BehaviourState>();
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
			Debug.Log("[" + GetType() +  "]" + "OnKey: " + m.Key + " State is: " + m.Value);
		}
	}

    /// <summary>
    /// Empty by default. Subclasses fill TransitionMap here, and the FSM calls it once every state
    /// exists.
    /// </summary>
    public virtual void InitializeTransitionMap()
    {

    }

	public virtual void SensorTriggered(string s){
		// Sensor names without an entry are ignored, and the current state stays.
		if(TransitionMap.ContainsKey(s))
			Fsm.ChangeState(TransitionMap[s]);
	}
}
