/*
 * Orders entry kinds in three groups of title, add and item, for conditions, then actions and else
 * actions, followed by None.
 */
namespace Bentley.Rules.UI
    {
    internal enum EntryType 
        {
        ConditionTitle, //0
        AddCondition, //1
        Condition, //2 
        ThenTitle, //3
        AddThenAction, //4
        ThenAction, //5
        ElseTitle, //6
        AddElseAction, //7
        ElseAction, //8
        None //9
        }
    }
