/*
 * Plain data holders: a rectangle given by four edge coordinates, and a texture record with its
 * index, resource name, pixel size and a list of such rectangles that GetRect reads back by
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTempTexRect
{
    public float fRectLeft { get; set; }
    public float fRectRight { get; set; }
    public float fRectTop { get; set; }
    public float fRectBottom { get; set; }
}

public class CTempTextureContainer
{
    public UI.CUITexture m_pTexture { get; set; }
    public int iTexIndex { get; set; }
    public string szResourceName { get; set; }
    public int iTexSizeX { get; set; }
    public int iTexSizeY { get; set; }

    public List<CTempTexRect> ListRect = new List<CTempTexRect>();

    public CTempTexRect GetRect(int iIndex)
    {
        return ListRect[iIndex];
    }
}
