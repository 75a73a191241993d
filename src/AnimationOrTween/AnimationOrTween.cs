using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the tween plays in.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are -1 and 1, matching DisableCondition's values for the same
        /// directions. Toggle is 0, the default.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    /// <summary>
    /// What to do with the enabled state when the tween is done playing in the reverse direction.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Values line up with Direction: -1 for reverse and 1 for forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// What to do with the enabled state of the object the tween is affecting.
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    /// <summary>
    /// Behavior that triggers the tween.
    /// </summary>

    public enum Trigger
    {
        /// <summary>
        /// Values are explicit, so stored settings keep their meaning even if members are
        /// reordered.
        /// </summary>
        OnClick = 0,
        OnHover = 1,
        OnPress = 2,

        OnHoverTrue = 3,
        OnHoverFalse = 4,
        OnPressTrue = 5,
        OnPressFalse = 6,

        OnActivate = 7,
        OnActivateTrue = 8,
        OnActivateFalse = 9,

        OnDoubleClick = 10,

        OnSelect = 11,
        OnSelectTrue = 12,
        OnSelectFalse = 13,
    }
}
