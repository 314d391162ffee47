/*
 * Shares textures by name. AddTexture loads a name once and counts later requests; RemoveTexture
 * counts releases and forgets the entry when its count reaches zero; AllClear empties the map
 * outright.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    class CUITextureMgr : Singleton<CUITextureMgr>
    {
        private Dictionary<string, CUITexture> m_mapTextureContainer = new Dictionary<string, CUITexture>();

        public CUITextureMgr()
        {

        }

        /// <summary>
        /// Returns null for an unknown name, since TryGetValue leaves the out value at its default.
        /// </summary>
        public CUITexture FindTexture(string szName)
        {
            CUITexture pReturnValue;

            if (m_mapTextureContainer.TryGetValue(szName, out pReturnValue))
            {
                return pReturnValue;
            }

            return pReturnValue;

        }

        /// <summary>
        /// A second request for a stored name loads nothing and only raises its count.
        /// </summary>
        public CUITexture AddTexture(string szName)
        {
            CUITexture pTexture = FindTexture(szName);

            if (pTexture == null)
            {
                pTexture = new CUITexture();

                // A texture that failed to load is not stored.
                if (pTexture.CreateTexture(szName) == true)
                {
                    m_mapTextureContainer.Add(szName, pTexture);
                }
            }
            else
            {
                pTexture.AddTexture();
            }

            return pTexture;
        }

        /// <summary>
        /// Unknown names are ignored, and the result is true in every case.
        /// </summary>
        public bool RemoveTexture(string szName)
        {
            CUITexture pTexture = FindTexture(szName);

            if (pTexture != null)
            {
                if (pTexture.RemoveTexture() == true)
                {
                    m_mapTextureContainer.Remove(szName);
                }
            }

            return true;

        }

        /// <summary>
        /// Entries are dropped without changing their counts.
        /// </summary>
        public void AllClear()
        {
            m_mapTextureContainer.Clear();
        }

    }
}
