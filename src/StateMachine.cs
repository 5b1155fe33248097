/*
 * A keyed state machine whose states carry optional enter, update and exit actions. SetState exits
 * the current state and enters the new one. Update runs the current state's update action each
 * time it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine<T>
{
    private class State
    {
        private readonly Action _enterAction;
        private readonly Action _updateAction;
        private readonly Action _exitAction;

        public State(Action enterAction = null, Action updateAction = null, Action exitAction = null)
        {
            // A missing action becomes an empty delegate, so Enter, Update and Exit can run
            // without null checks.
            _enterAction = delegate { };
            if (enterAction != null)
            {
                _enterAction = enterAction;
            }

            _updateAction = delegate { };
            if (updateAction != null)
            {
                _updateAction = updateAction;
            }

            _exitAction = delegate { };
            if (exitAction != null)
            {
                _exitAction = exitAction;
            }
        }

        public void Enter()
        {
            _enterAction();
        }

        public void Update()
        {
            _updateAction();
        }

        public void Exit()
        {
            _exitAction();
        }
    }

    private State _activeState;
    private T _activeKey;
    private Dictionary<T, State> _stateTableList = new Dictionary<T, State>();

    public void Add(T key, Action enterAct = null, Action updateAct = null, Action exitAct = null)
    {
        _stateTableList.Add(key, new State(enterAct, updateAct, exitAct));
    }

    public void SetState(T key)
    {
        if (_activeState != null)
        {
            _activeState.Exit();
        }

        // An unknown key throws here, after the old state's Exit has already run, and the active
        // state stays unchanged. Setting the current key again runs Exit and then Enter.
        _activeState = _stateTableList[key];
        _activeKey = key;
        _activeState.Enter();
    }

    public void Update()
    {
        // Update does nothing until the first SetState, or after Clear.
        if (_activeState == null)
        {
            return;
        }

        _activeState.Update();
    }

    public void Clear()
    {
        _stateTableList.Clear();
        // Clear runs no Exit action and keeps _activeKey, so GetStateKey still returns the last
        // key set.
        _activeState = null;
    }

    public T GetStateKey()
    {
        return _activeKey;
    }
}
