using UnityEngine;

/// <summary>
/// Marks a field to show in the Inspector only while the named bool field has the given value.
/// </summary>
public class ConditionalHideAttribute : PropertyAttribute
{
    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
    {
    }
}
