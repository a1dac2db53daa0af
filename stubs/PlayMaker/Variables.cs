// Stand-in for PlayMaker (HutongGames.PlayMaker): the Fsm variable types action fields hold.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public enum VariableType
    {
        Unknown = -1,
        Float,
        Int,
        Bool,
        String,
        Object,
    }

    /// <summary>
    /// A field that may be bound to a variable: with UseVariable set and no value given it is None.
    /// </summary>
    public abstract class NamedVariable<T>
    {
        private T value;
        private bool hasValue;

        public bool UseVariable { get; set; }
        public bool IsNone => UseVariable && !hasValue;

        public T Value
        {
            get { return value; }
            set { this.value = value; hasValue = true; }
        }
    }

    public class FsmBool : NamedVariable<bool>
    {
        public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
    }

    public class FsmInt : NamedVariable<int>
    {
        public static implicit operator FsmInt(int value) => new FsmInt { Value = value };
    }

    public class FsmFloat : NamedVariable<float>
    {
        public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
    }

    public class FsmString : NamedVariable<string>
    {
        public static implicit operator FsmString(string value) => new FsmString { Value = value };
    }

    public class FsmObject : NamedVariable<Object>
    {
        public VariableType VariableType => VariableType.Object;
    }

    public class FsmAnimationCurve
    {
        public AnimationCurve curve;
    }

    public class FsmEvent
    {
        public FsmEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject,
    }

    /// <summary>
    /// The target of an action: the FSM's owner, or the GameObject given here.
    /// </summary>
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption;
        public GameObject GameObject;
    }
}
