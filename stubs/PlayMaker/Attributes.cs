// Stand-in for PlayMaker (HutongGames.PlayMaker): the editor attributes actions carry; they do nothing here.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Only a few of PlayMaker's categories are defined here.
    /// </summary>
    public enum ActionCategory
    {
        Logic,
        GameObject,
        Device,
        Level,
    }

    public enum UIHint
    {
        Variable,
        FsmFloat,
        FsmBool,
        FsmInt,
        FsmString,
        Tag,
        Description,
    }

    /// <summary>
    /// Each attribute in this file drops its arguments and exposes nothing, unlike PlayMaker's,
    /// whose attributes keep what they are given for the editor to read.
    /// </summary>
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category) { }
        public ActionCategoryAttribute(string category) { }
    }

    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    public sealed class RequiredFieldAttribute : Attribute { }
    public sealed class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
    public sealed class HelpUrlAttribute : Attribute { public HelpUrlAttribute(string url) { } }
    public sealed class ActionSectionAttribute : Attribute { public ActionSectionAttribute(string section) { } }
    public sealed class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type) { } }
    public sealed class TitleAttribute : Attribute { public TitleAttribute(string text) { } }

    public sealed class CompoundArrayAttribute : Attribute
    {
        public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName) { }
    }

    public sealed class HasFloatSliderAttribute : Attribute
    {
        public HasFloatSliderAttribute(float minValue, float maxValue) { }
    }
}
