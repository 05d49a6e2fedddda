namespace CCWin.SkinClass
{
    /// <summary>Which corners are rounded.</summary>
    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left,
        Right,
        Top,
        Bottom,
        BottomLeft,
        BottomRight,
    }

    /// <summary>The mouse state of a control.</summary>
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed,
    }

    /// <summary>The mouse state of a caption button.</summary>
    public enum ControlBoxState
    {
        Normal,
        Hover,
        Pressed,
    }

    /// <summary>Which caption button is painted.</summary>
    public enum ControlBoxStyle
    {
        None,
        Minimize,
        Maximize,
        Close,
        CmSysBottom,
    }

    /// <summary>How the caption text is drawn: not at all, plain, or glowing.</summary>
    public enum TitleType
    {
        None,
        Title,
        EffectTitle,
    }
}
