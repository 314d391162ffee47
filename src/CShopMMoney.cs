/*
 * Drives a shop tab listing up to four items from the shop table's MMoney rows. The tab has item
 * buttons, a highlight frame, and name, price and description texts, all taken from a UI layout
 * file. Init must run first, because it creates the interface and fills the image, button and text
 * arrays that every other method uses. A button press records the chosen slot in m_iSelectItem and
 * calls UdpateInfo. UdpateInfo fills the texts, moves the highlight, and shows the shop's cash,
 * MMoney and purchase controls for whichever amounts are nonzero. SetActive shows or hides the
 * whole tab.
 */
using UnityEngine;

internal class CShopMMoney : ShopBase
{
    /// <summary>
    /// These values are the element indices passed to GetUI. The four CASH entries are fetched in a
    /// loop as enIMG_CASH_1 + i, so they must stay consecutive.
    /// </summary>
    public enum enUIImage
    {
        enIMG_BASE_BG = 0,
        enIMG_INFO = 1,
        enIMG_SELECT = 2,

        enIMG_CASH_1 = 3,
        enIMG_CASH_2 = 4,
        enIMG_CASH_3 = 5,
        enIMG_CASH_4 = 6,
    }

    /// <summary>
    /// enTEXT_MAX sizes m_pItemText, so a new text entry has to be added before it.
    /// </summary>
    public enum enUIText
    {
        enTEXT_ITEMNAME = 0,
        enTEXT_CASHPRICE,
        enTEXT_CASHPRICE_TEXT,
        enTEXT_DESC,
        enTEXT_MAX,
    }

    /// <summary>
    /// enBTN_MAX likewise sizes m_pBtn.
    /// </summary>
    public enum enUIButton
    {
        enBTN_ITEM_1 = 0,
        enBTN_ITEM_2,
        enBTN_ITEM_3,
        enBTN_ITEM_4,
        enBTN_MAX,
    }

    public enum enUIArea
    {
        enAREA_ITEMNAME = 0,
        enAREA_CASHPRICE,
        enAREA_DESC,
    }

    private CUIImage m_pItemBase;
    private CUIImage m_pItemBG;
    private CUIImage m_pItemSelect;          //아이템 선택 하이라이트 표시용
    /// <summary>
    /// One frame per button slot; the one at the selected slot is shown and the others stay hidden.
    /// </summary>
    private CUIImage[] m_pItemContainer = new CUIImage[4];
    private CUIText[] m_pItemText = new CUIText[(int)enUIText.enTEXT_MAX];
    private CUIButtonEX[] m_pBtn = new CUIButtonEX[(int)enUIButton.enBTN_MAX];




    public override void AllClear()
    {
        m_pUserInterface.AllClearUI();
    }

    /// <summary>
    /// Hides the previous selection's frame before switching, because UdpateInfo only shows the new
    /// one; -1 means nothing has been selected yet.
    /// </summary>
    protected void BtnClickMMoneyItem_1()
    {

        if (m_iSelectItem != -1)
            m_pItemContainer[m_iSelectItem].SetVisible(false);

        m_iSelectItem = 0;
        UdpateInfo();
    }

    protected void BtnClickMMoneyItem_2()
    {
        if (m_iSelectItem != -1)
            m_pItemContainer[m_iSelectItem].SetVisible(false);

        m_iSelectItem = 1;
        UdpateInfo();
    }

    protected void BtnClickMMoneyItem_3()
    {

        if (m_iSelectItem != -1)
            m_pItemContainer[m_iSelectItem].SetVisible(false);

        m_iSelectItem = 2;
        UdpateInfo();

    }

    protected void BtnClickMMoneyItem_4()
    {
        if (m_iSelectItem != -1)
            m_pItemContainer[m_iSelectItem].SetVisible(false);

        m_iSelectItem = 3;
        UdpateInfo();
    }

    public override void SetPuchaseItem(enPay enType)
    {

    }


    public override void SetActive(bool bActive)
    {
        m_bActive = bActive;

        // This only switches the shop's controls on for nonzero amounts and never hides any.
        // UdpateInfo, by contrast, resets all three first.
        if (m_iSelectItem != -1 && bActive)
        {
            ShopTbl data = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyData(m_iSelectItem);

            if (data.m_iCash != 0)
                m_pShop.SetVisibleCash(true);

            if (data.m_iMissionMoney != 0)
                m_pShop.SetVisibleMMoney(true);

            if (data.m_iRealCadh != 0)
                m_pShop.SetVisiblePurchase(true);

        }

        m_pUserInterface.SetVisible(bActive);
    }

    public override void UdpateInfo()
    {

        // With no selection the texts and shop controls are left as they are.
        if (m_iSelectItem == -1)
            return;

        ShopTbl data = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyData(m_iSelectItem);


        m_pItemText[(int)enUIText.enTEXT_ITEMNAME].SetString(data.m_szName);
        // The price text always shows m_iCash, whichever of the three amounts is nonzero.
        m_pItemText[(int)enUIText.enTEXT_CASHPRICE_TEXT].SetString(data.m_iCash.ToString());
        m_pItemText[(int)enUIText.enTEXT_DESC].SetString(data.m_szDesc);



        m_pItemSelect.SetVisible(true);
        // The highlight is offset by (-2, +2) from the selected button; a button at (100, 50) puts
        // it at (98, 52).
        m_pItemSelect.SetPos(m_pBtn[m_iSelectItem].GetPosX() - 2,
                            m_pBtn[m_iSelectItem].GetPosY() + 2);

        m_pItemContainer[m_iSelectItem].SetVisible(true);


        // All three controls are hidden first so ones left on by the previous item do not stay
        // visible. For example, an item whose only nonzero amount is m_iCash ends with just the
        // cash control shown.
        m_pShop.SetVisiblePurchase(false);
        m_pShop.SetVisibleCash(false);
        m_pShop.SetVisibleMMoney(false);


        if (data.m_iCash != 0)
            m_pShop.SetVisibleCash(true);

        if (data.m_iMissionMoney != 0)
            m_pShop.SetVisibleMMoney(true);

        if (data.m_iRealCadh != 0)
            m_pShop.SetVisiblePurchase(true);

    }

    public override void Init(Shop pShop)
    {
        // The interface must be created and its layout loaded before any GetUI call below.
        m_pShop = pShop;
        m_enShopItemType = enShopItem.enItem_MISSIONMONEY;

        m_pUserInterface = new CUserInterface();
        m_pUserInterface.Init("UICAMERA", -9.1f);
        m_pUserInterface.LoadUI("Table/UI/ASHShopMMoney");


        m_pItemBase = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE_BG);
        m_pItemBG = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_INFO);
        m_pItemSelect = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_SELECT);
        m_pItemSelect.SetVisible(false);

        m_pItemSelect.m_fDepth = -0.2f;

        // The frames start hidden; only a selection shows one.
        for (int i = 0; i < 4; ++i)
        {
            m_pItemContainer[i] = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_CASH_1 + i);
            m_pItemContainer[i].SetVisible(false);
        }

        //버튼 초기화
        BtnStringTbl btnTile =
                Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");


        // The colour from the BTN_SHOP_TAB_AIRPLANE button string is reused for every button label
        // and text created below.
        Color col = CMath.GetColor(btnTile.m_iColorA, btnTile.m_iColorR,
                                                      btnTile.m_iColorG, btnTile.m_iColorB);

        for (int i = 0; i < 4; ++i)
        {
            CUIButtonEX btn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_ITEM_1 + i);

            btn.SetUIText(0, btnTile.m_iFont, CUIText.enTextFontType.enFont_SHADOW, col);
            // Slots beyond the number of MMoney rows still keep their button object, so the
            // delegate setup below works, but they are hidden. With three rows, for example, the
            // fourth button is hidden.
            if (i < Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyDataSize())
            {
                ShopTbl data = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyData(i);
                btn.GetUIText().SetString(data.m_szName);
                btn.SetTextPos(0.0f, -15.0f);
                m_pBtn[i] = btn;
            }
            else
            {
                m_pBtn[i] = btn;
                m_pBtn[i].SetVisible(false);
            }
        }

        m_pBtn[(int)enUIButton.enBTN_ITEM_1].SetButtonUpDelegate(BtnClickMMoneyItem_1);
        m_pBtn[(int)enUIButton.enBTN_ITEM_2].SetButtonUpDelegate(BtnClickMMoneyItem_2);
        m_pBtn[(int)enUIButton.enBTN_ITEM_3].SetButtonUpDelegate(BtnClickMMoneyItem_3);
        m_pBtn[(int)enUIButton.enBTN_ITEM_4].SetButtonUpDelegate(BtnClickMMoneyItem_4);



        CUIBase area = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_ITEMNAME);

        // The item-name text is added with id 0, the value of enTEXT_ITEMNAME.
        CUIText text = m_pUserInterface.AddTextFont(0,
                                        14,
                                        CUIText.enTextFontType.enFont_SHADOW,
                                        (int)area.GetPosX(),
                                        (int)area.GetPosY(),
                                        col,
                                        TextAnchor.MiddleCenter);


        text.SetString("");
        text.SetPos(area.GetPosX(), area.GetPosY());
        m_pItemText[(int)enUIText.enTEXT_ITEMNAME] = text;



        area = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CASHPRICE);

        text = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPRICE,
                                         18, CUIText.enTextFontType.enFont_SHADOW,
                                         (int)area.GetPosX(),
                                         (int)area.GetPosY(),
                                         col,
                                         TextAnchor.MiddleLeft);


        // This entry is a fixed label. The amount goes into the separate CASHPRICE_TEXT entry,
        // placed 140 units to its right in the same area.
        text.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_PRICE"));
        text.SetPos(area.GetPosX(), area.GetPosY());
        m_pItemText[(int)enUIText.enTEXT_CASHPRICE] = text;


        text = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPRICE_TEXT,
                                15,
                                CUIText.enTextFontType.enFont_SHADOW,
                                (int)area.GetPosX(),
                                (int)area.GetPosY(),
                                col,
                                TextAnchor.MiddleLeft);

        text.SetString("");
        text.SetPos(area.GetPosX() + 140.0f, area.GetPosY());
        m_pItemText[(int)enUIText.enTEXT_CASHPRICE_TEXT] = text;


        area = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_DESC);

        text = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_DESC,
                                       16,
                                       CUIText.enTextFontType.enFont_SHADOW,
                                       (int)area.GetPosX(),
                                       (int)area.GetPosY(),
                                       col,
                                       TextAnchor.MiddleLeft);

        text.SetString("");
        text.SetPos(area.GetPosX(), area.GetPosY());
        m_pItemText[(int)enUIText.enTEXT_DESC] = text;

    }


};
