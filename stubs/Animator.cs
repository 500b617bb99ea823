// Stand-in for Unity's Animator and for the animator controller asset that Unity's editor makes:
// the host hands each Animator a controller as a plain table, and the Animator plays it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// A state lasts for its length, then does what happens at its end (a contact, say) and goes on to
    /// its next state, or the default one. Length 0 holds until a transition leaves it; below 0, until
    /// one of the transitions that name it as their source does.
    /// </summary>
    public class AnimatorState
    {
        public readonly string name, next;
        public readonly float length;
        public readonly Action<Animator> atEnd;
        public readonly StateMachineBehaviour[] behaviours;

        public AnimatorState(string name, float length, string next, Action<Animator> atEnd, params StateMachineBehaviour[] behaviours)
        {
            this.name = name;
            this.length = length;
            this.next = next;
            this.atEnd = atEnd;
            this.behaviours = behaviours;
        }
    }

    /// <summary>The first state is the default. A transition is taken while its bool or trigger is true.</summary>
    public class AnimatorController
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public readonly List<(string parameter, string from, string to)> transitions = new List<(string, string, string)>();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public AnimatorController runtimeAnimatorController;
        AnimatorState state;
        float stateTime;

        public string stateName => state?.name;

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>Reads a trigger too: true from SetTrigger until a transition takes it.</summary>
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetTrigger(string name)
        {
            bools[name] = true;
            triggers.Add(name);
        }
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.GetValueOrDefault(name);

        /// <summary>
        /// Takes the first transition that may leave the current state; a trigger that leads to the
        /// current state is taken without entering it again. Then the state's time runs on.
        /// </summary>
        internal void Tick(float deltaTime)
        {
            var controller = runtimeAnimatorController;
            if (controller == null)
                return;
            if (state == null)
                Enter(controller.states[0]);
            foreach (var (parameter, from, to) in controller.transitions)
            {
                if (!GetBool(parameter) || (to != state.name && (from != null ? from != state.name : state.length < 0)))
                    continue;
                if (triggers.Contains(parameter))
                    bools[parameter] = false;
                if (to != state.name)
                {
                    Switch(to);
                    break;
                }
            }
            stateTime += deltaTime;
            if (state.length > 0 && stateTime >= state.length)
            {
                var ended = state;
                Engine.Call(() => ended.atEnd?.Invoke(this));
                Switch(ended.next ?? controller.states[0].name);
            }
        }

        void Switch(string to)
        {
            foreach (var b in state.behaviours)
                Engine.Call(() => b.OnStateExit(this, new AnimatorStateInfo(), 0));
            Enter(runtimeAnimatorController.states.Find(s => s.name == to));
        }

        void Enter(AnimatorState next)
        {
            state = next;
            stateTime = 0;
            foreach (var b in next.behaviours)
                Engine.Call(() => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
        }
    }
}
