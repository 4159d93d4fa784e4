// Stand-in for DevExpress WinForms: conditional formatting rules (data bars, value matches) of grids and trees.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum FormatConditionValueType
    {
        Automatic,
        Value,
    }

    public enum FormatConditionAutomaticType
    {
        Default,
        Maximum,
    }

    public enum FormatCondition
    {
        None,
        Equal,
    }

    public abstract class FormatConditionRuleBase
    {
        public string PredefinedName { get; set; }
        public DefaultBoolean AllowAnimation { get; set; }
    }

    public class FormatConditionRuleDataBar : FormatConditionRuleBase
    {
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 100;
        public FormatConditionValueType MinimumType { get; set; }
        public FormatConditionValueType MaximumType { get; set; }
        public FormatConditionAutomaticType AutomaticType { get; set; }
    }

    public class FormatConditionRuleValue : FormatConditionRuleBase
    {
        public FormatCondition Condition { get; set; }
        public object Value1 { get; set; }
    }

    public abstract class FormatRuleBase : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public FormatConditionRuleBase Rule { get; set; }

        public T RuleCast<T>() where T : FormatConditionRuleBase
        {
            return (T)Rule;
        }
    }

    public class FormatConditionCollectionChangedEventArgs : EventArgs
    {
        public FormatConditionCollectionChangedEventArgs(CollectionChangedAction action, FormatRuleBase element)
        {
            Action = action;
            Element = element;
        }

        public CollectionChangedAction Action { get; }
        public FormatRuleBase Element { get; }
    }
}
