/*
 * Implements a generic finite state machine. FSMManager stores states by long ID and tracks the
 * current and previous state. PerformTransition moves only along transitions the current state
 * lists, while SetCurrentState jumps to any registered state. A switch calls the target's Check,
 * then Exit on the old state and Enter on the new one. FSMOwner is a MonoBehaviour that builds a
 * manager in Awake with itself as the owner and calls the current state's Run on every Update. A
 * state must be added before it can take part in transitions, because AddState is what links it to
 * the machine.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMManager<T>
{
    private T _owner;
    private FSMState<T> _CurrentState;
    private Dictionary<long, FSMState<T>> _States;
    /// <summary>
    /// ID of the state left on the last successful switch. It is -1 before any switch, or when the
    /// switch started from no state.
    /// </summary>
    private long lastStateId = -1;

    public FSMManager(T owner)
    {
        _owner = owner;
        _CurrentState = null;
        _States = new Dictionary<long, FSMState<T>>();
    }
    
    /// <summary>
    /// 执行当前状态
    /// </summary>
    public void Run()
    {
        if (_CurrentState != null){
            _CurrentState.Run(_owner);
        }
    }

    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="state"></param>
    public void AddState(FSMState<T> state)
    {
        // The first state registered under an ID wins. A rejected state gets no Machine link, so
        // its own AddTransition does nothing.
        if (state == null || _States == null || _States.ContainsKey(state.ID)) {
            return;
        }
        state.Machine = this;
        _States.Add(state.ID, state);
    }

    /// <summary>
    /// 移除状态
    /// </summary>
    /// <param name="stateID"></param>
    public void RemoveState(long stateID){
        if (_States == null || _States.ContainsKey(stateID) == false) {
            return;
        }
        // Only the dictionary entry is removed. Transitions elsewhere that name this ID then
        // resolve to null in GetTransition, so PerformTransition towards it does nothing.
        _States.Remove(stateID);
    }

    /// <summary>
    /// 添加跳转
    /// </summary>
    /// <param name="fromStateID"></param>
    /// <param name="toStateID"></param>
    public void AddTransition(long fromStateID, long toStateID){
        if (_States == null){
            return;
        }
        FSMState<T> fromState = TryGetState(fromStateID);
        FSMState<T> toState = TryGetState(toStateID);
        if (fromState == null || toState == null) {
            return;
        }
        fromState.AddTransition(toStateID);
    }
    
    /// <summary>
    /// 移除跳转
    /// </summary>
    /// <param name="eventID"></param>
    /// <param name="fromStateID"></param>
    public void RemoveTransition(long eventID, long fromStateID)
    {
        if (_States == null) {
            return;
        }
        FSMState<T> state = TryGetState(fromStateID);
        if (state == null) {
            return;
        }
        state.RemoveTransition(eventID);
    }

    /// <summary>
    /// 根据状态ID获取状态
    /// </summary>
    /// <param name="StateId"></param>
    /// <returns></returns>
    public FSMState<T> TryGetState(long StateId)
    {
        if (_States == null) {
            return null;
        }
        return _States.ContainsKey(StateId) ? _States[StateId] : null;
    }

    /// <summary>
    /// 获取当前状态
    /// </summary>
    public long CurrentState
    {
        get
        {
            return _CurrentState == null ? -1 : _CurrentState.ID;
        }
    }

    /// <summary>
    /// 设置当前状态
    /// </summary>
    /// <param name="stateId"></param>
    public void SetCurrentState(long stateId) {
        if (_States == null || _States.ContainsKey(stateId) == false) {
            return;
        }
        // A target whose Check returns false leaves the machine untouched, including lastStateId.
        // Setting the current state again runs its Exit and then its Enter.
        if (_States[stateId].Check(_owner) == false) {
            return;
        }
        lastStateId = CurrentState;        
        if (_CurrentState != null) {
            _CurrentState.Exit(_owner);
        }
        _CurrentState = _States[stateId];
        if (_CurrentState != null) {
            _CurrentState.Enter(_owner);
        }
        Debuger.Log("State Change To " + (PlayerState)stateId);
    }

    public void SetCurrentState(FSMState<T> state)
    {
        if (state == null) return;
        SetCurrentState(state.ID);
    }
    /// <summary>
    /// Swaps back to the previous state. After A then B, the last state is A; reverting enters A
    /// and makes B the last, so a second call returns to B. With lastStateId at -1 nothing happens
    /// unless a state is registered under -1.
    /// </summary>
    public void RevertLastState()
    {
        SetCurrentState(lastStateId);
    }
    public long GetLastState()
    {
        return lastStateId;
    }
    /// <summary>
    /// 执行跳转，传入需要跳转的状态ID
    /// </summary>
    /// <param name="stateId"></param>
    public void PerformTransition(long stateId) {
        if (_CurrentState != null) {
            SetCurrentState(_CurrentState.GetTransition(stateId));
        }
    }
    
    /// <summary>
    /// Returns a copy, so callers can change the list without touching the machine. The order
    /// follows the dictionary and is not defined.
    /// </summary>
    public List<FSMState<T>> GetAllStates() {
        return new List<FSMState<T>>(_States.Values);
    }
}

public class FSMOwner<T> : MonoBehaviour
{
    protected FSMManager<T> _FSM;

    public virtual void Awake() {
        SetUpFSM();
    }

    public virtual void Update() {
        if (_FSM != null) {
            _FSM.Run();
        }
    }

    /// <summary>
    /// (T)(object)this requires T to be this component's own type or one of its bases; any other T
    /// throws InvalidCastException here. Subclasses that override Awake must still reach SetUpFSM,
    /// or every wrapper below does nothing.
    /// </summary>
    protected virtual void SetUpFSM() {
        if (_FSM == null) {
            _FSM = new FSMManager<T>((T)(object)this);
        }
    }

    public void PerformTransition(long eventId) {
        if (_FSM != null) {
            _FSM.PerformTransition(eventId);
        }
    }

    /// <summary>
    /// 添加跳转
    /// </summary>
    /// <param name="fromStateID"></param>
    /// <param name="toStateID"></param>
    public void AddTransition(long fromStateID, long toStateID)
    {
        if (_FSM != null)
        {
            _FSM.AddTransition(fromStateID, toStateID);
        }
    }

    /// <summary>
    /// 移除跳转
    /// </summary>
    /// <param name="eventID"></param>
    /// <param name="fromStateID"></param>
    public void RemoveTransition(long eventID, long fromStateID)
    {
        if (_FSM != null)
        {
            _FSM.RemoveTransition(eventID, fromStateID);
        }
    }

    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="state"></param>
    public void AddState(FSMState<T> state)
    {
        if (_FSM != null)
        {
            _FSM.AddState(state);
        }
    }

    /// <summary>
    /// 移除状态
    /// </summary>
    /// <param name="stateID"></param>
    public void RemoveState(long stateID)
    {
        if (_FSM != null)
        {
            _FSM.RemoveState(stateID);
        }
    }

    public void SetState(long stateID)
    {
        if(_FSM != null)
        {
            _FSM.SetCurrentState(stateID);
        }
    }
    public FSMState<T> GetState(long stateID)
    {
        FSMState<T> state = null;
        if (_FSM != null)
        {
            state = _FSM.TryGetState(stateID);
        }
        return state;
    }

    /// <summary>
    /// Unlike the other wrappers, this method and ForEachState rely on _FSM already existing, which
    /// Awake ensures.
    /// </summary>
    public long GetLastState()
    {
        return _FSM.GetLastState();
    }

    public long CurrentState
    {
        get
        {
            if (_FSM != null) {
                return _FSM.CurrentState;
            }
            return -1;
        }
    }
    public void ForEachState(System.Action<FSMState<T>> action)
    {
        _FSM.GetAllStates().ForEach((o)=>
            {
                action(o);
            });
    }
}

public class FSMState<T>
{
    public FSMManager<T> Machine;

    protected long _ID;
    private List<long> _Translates;

    /// <summary>
    /// States made through this constructor have no transition list. For them AddTransition and
    /// RemoveTransition do nothing, and GetTransition always returns null.
    /// </summary>
    protected FSMState() { }

    public FSMState(long id)
    {
        _ID = id;
        _Translates = new List<long>();
    }

    public virtual bool Check(T owner) {
        return true;
    }
    public virtual void Enter(T owner) { }
    public virtual void Run(T owner) { }
    public virtual void Exit(T owner) { }

    public long ID
    {
        get { return _ID; }
    }

    public void AddTransition(long stateId)
    {
        // Machine is set only by FSMManager.AddState, so a state must be registered before it can
        // gain transitions. The target must already be in the same machine, and repeated targets
        // are warned about and skipped.
        if (_Translates == null || Machine == null) {
            return;
        }

        if (_Translates.Contains(stateId)) {
            Debuger.LogWarning("has exist the stateId:" + stateId);
            return;
        }

        FSMState<T> toState = Machine.TryGetState(stateId);
        if (toState == null || toState.Machine != Machine) {
            Debuger.LogWarning("toState not exist or the machine is not same!");
            return;
        }

        _Translates.Add(stateId);
    }

    public void RemoveTransition(long stateId)
    {
        if (_Translates == null) {
            return;
        }

        if (_Translates.Contains(stateId) == false) {
            Debuger.LogWarning("not exist the eventID:" + stateId);
            return;
        }

        _Translates.Remove(stateId);
    }

    public FSMState<T> GetTransition(long stateId) {
        if (_Translates == null || _Translates.Contains(stateId) == false) {
            return null;
        }
        return Machine.TryGetState(stateId);
    }

}
