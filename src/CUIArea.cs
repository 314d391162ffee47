using UnityEngine;

/// <summary>
/// A named point of a layout, with no object: screens read its position to place texts.
/// </summary>
public class CUIArea : CUIBase
{
    public CUIArea()
    {
    }

    public override void SetPos(float fX, float fY)
    {
        m_fPosX = fX;
        m_fPosY = fY;
    }
}
