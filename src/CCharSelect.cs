/*
 * Builds one aircraft model per selectable index for a selection screen and lets the player step
 * through them, showing one model at a time. The constructor adds index 0 and then one index per
 * inventory entry, so list position k holds table index k and inventory entry k-1 describes it.
 * All models share the spawn transform and one rotation vector, which SetRotation spins and the
 * Btn methods reapply to each model they show. BtnLeft and BtnRight report 0, 1 or 2, judging
 * ownership from the inventory's m_bHave, with position 0 always counted as owned.
 */
using System.Collections.Generic;
using UnityEngine;

class CAiplaneSelect
{
    /// <summary>
    /// 오브젝트(모델).
    /// </summary>
    public GameObject m_pObj = null;

    /// <summary>
    /// 플레인
    /// </summary>
    public int IIndex = 0;    
}

class CCharSelect
{
    /// <summary>
    /// BtnLeft and BtnRight return 0 at an end of the list, 1 on a move, 2 on a move to an aircraft
    /// not owned.
    /// </summary>
    public enum eCH_DealType
    {
        m_DealType_Locked = 2,
    }

    /// <summary>
    /// 캐릭터 선택 
    /// </summary>
    List<CAiplaneSelect> m_ListChar = new List<CAiplaneSelect>();
    Texture m_pProfellerTexture = null;
    Transform m_pCharPosition = null;
    /// <summary>
    /// Euler angles shared by every model, so a newly shown model keeps the yaw the player has
    /// already turned to.
    /// </summary>
    Vector3 m_vRot = Vector3.zero;


    /// <summary>
    /// 캐릭터 선택 
    /// </summary>
    public int m_iCharSelect = 0;    

    public CCharSelect(Transform pTrans)
    {   
        m_pCharPosition = pTrans;
        m_pProfellerTexture = Resources.Load("Airplane/Texture/Profeller", typeof(Texture)) as Texture;
        
        // Index 0 comes first and has no inventory entry, which is why ownership checks read
        // inventory[position - 1].
        AddCharIndex(0);
        List<UserInfo.CAirplaneIventory> pAirplaneInventory = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane();
        for(int i = 0; i < pAirplaneInventory.Count; i++)
        {   
            AddCharIndex(i+1);
        }

        // Every model is created hidden; only the one matching the user's current aircraft is
        // shown, or position 0 if none matched.
        m_ListChar[m_iCharSelect].m_pObj.SetActive(true);
        GameObject pAirMeshObj = GameObject.Find(m_ListChar[m_iCharSelect].m_pObj.name + "/mesh");
        m_vRot = CMath.FromQ2(m_ListChar[m_iCharSelect].m_pObj.transform.localRotation);
        pAirMeshObj.animation.Stop();

    }

    /// <summary>
    /// 캐릭터 세팅
    /// </summary>
    /// <param name="IIndex"> 캐릭터인덱스 </param>
    public void AddCharIndex(int IIndex)
    {
        // m_ListChar.Count before the Add below is the position this entry will take, so
        // m_iCharSelect ends up pointing at the user's current aircraft.
        if(IIndex == Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane())
        {
            m_iCharSelect = m_ListChar.Count;
        }

        CAiplaneSelect pAir = new CAiplaneSelect();
        AirCrafTbl pData = Singleton<GlobalTableMgr>.Instance.GetAirCrafTable().GetData(IIndex);

        pAir.m_pObj = Object.Instantiate(Resources.Load(pData.m_szResourceName)) as GameObject;
        // The unique name is what the GameObject.Find paths below and in the Btn methods rely on
        // to reach child objects.
        pAir.m_pObj.name = "MYCHAR" + IIndex;

        MeshRenderer pAirObj = GameObject.Find(pAir.m_pObj.name + "/mesh").GetComponent<MeshRenderer>();
        pAirObj.receiveShadows = true;
        pAirObj.castShadows = true;


        GameObject pAirMeshObj = GameObject.Find(pAir.m_pObj.name + "/" + pData.m_szPeofellerName + "/profeller");
        pAir.m_pObj.transform.localScale = m_pCharPosition.localScale;
        pAir.m_pObj.transform.position = m_pCharPosition.position;
        pAir.m_pObj.transform.rotation = m_pCharPosition.rotation;
        pAir.IIndex = IIndex;
        pAirMeshObj.GetComponent<MeshRenderer>().material.mainTexture = m_pProfellerTexture;




        // Created hidden; the constructor and the Btn methods decide which single model is active.
        pAir.m_pObj.SetActive(false);
        m_ListChar.Add(pAir);
    }

    public void SetRotation(float fY)
    {
        // Rotation accumulates: two calls with 15 each leave the yaw 30 higher.
        m_vRot.y += fY;

        m_ListChar[m_iCharSelect].m_pObj.transform.localRotation = Quaternion.Euler(m_vRot);
    }


    public int GetAirplaneIndex()
    {
        return m_ListChar[m_iCharSelect].IIndex;
    }

    public void AllClear()
    {
        m_pProfellerTexture = null;

        for (int i = 0; i < m_ListChar.Count; ++i)
        {
            GameObject.Destroy(m_ListChar[i].m_pObj);
        }
    }

    /// <summary>
    /// 좌측 버튼
    /// </summary>
    public int BtnLeft()
    {
        // At position 0 nothing changes and 0 is returned.
        if (m_iCharSelect - 1 < 0)
        {
            return 0;
        }
        m_ListChar[m_iCharSelect].m_pObj.SetActive(false);
        --m_iCharSelect;
        m_ListChar[m_iCharSelect].m_pObj.SetActive(true);

        GameObject pAirMeshObj = GameObject.Find(m_ListChar[m_iCharSelect].m_pObj.name + "/mesh");
        m_ListChar[m_iCharSelect].m_pObj.transform.localRotation = Quaternion.Euler(m_vRot);
        pAirMeshObj.animation.Stop();

        List<UserInfo.CAirplaneIventory> pInventory = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane();

       
        // Moving from 2 to 1 checks pInventory[0]; landing on position 0 skips the check and
        // returns 1.
        if (m_iCharSelect != 0 && pInventory[m_iCharSelect - 1].m_bHave == false)
        {
            return 2;
        }
        
        return 1;
    }

    /// <summary>
    /// 우측 버튼
    /// </summary>
    public int BtnRight()
    {   
        List<UserInfo.CAirplaneIventory> pInventory = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane();

        // At the last position the selection stays; it still returns 2 when the current aircraft
        // is not owned, otherwise 0.
        if (m_iCharSelect + 1 >= m_ListChar.Count )
        {   
            if (m_iCharSelect != 0 && pInventory[m_iCharSelect - 1].m_bHave == false)
            {
                return 2;
            }
            return 0;
        }
        m_ListChar[m_iCharSelect].m_pObj.SetActive(false);
        ++m_iCharSelect;
        m_ListChar[m_iCharSelect].m_pObj.SetActive(true);

        GameObject pAirMeshObj = GameObject.Find(m_ListChar[m_iCharSelect].m_pObj.name + "/mesh");
        m_ListChar[m_iCharSelect].m_pObj.transform.localRotation = Quaternion.Euler(m_vRot);
        pAirMeshObj.animation.Stop();


        if (m_iCharSelect != 0 && pInventory[m_iCharSelect - 1].m_bHave == false)
        {
            return 2;
        }

        return 1;    
    }
}
