/// <summary>
/// Two enums: the toolbar's position (top or bottom) and the edge a transition uses, with None
/// first.
/// </summary>
public enum UniWebViewToolbarPosition
{
    Top, Bottom
};

public enum UniWebViewTransitionEdge
{
    None,
    Top, Left, Bottom, Right
};
