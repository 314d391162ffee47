/*
 * A reference-counted wrapper around a texture loaded from Resources by name, recording its pixel
 * width and height. CreateTexture loads the texture, AddTexture adds a user, and RemoveTexture
 * drops one and reports when none remain.
 */
using UnityEngine;

namespace UI
{
    public class CUITexture
    {
        protected Texture m_pTexture;
        /// <summary>
        /// Number of users; it stays 0 until CreateTexture succeeds.
        /// </summary>
        protected int m_iTextureCnt;

        protected float m_fWidth;
        protected float m_fHeight;

        protected string m_szTexName;

        public CUITexture()
        {

        }

        public string GetTexName()
        {
            return m_szTexName;
        }

        public void AddTexture()
        {
            ++m_iTextureCnt;
        }

        /// <summary>
        /// Returns true once the count reaches zero or below, which tells the owner it may drop the
        /// texture.
        /// </summary>
        public bool RemoveTexture()
        {
            --m_iTextureCnt;

            if (m_iTextureCnt <= 0)
            {
                return true;
            }

            return false;
        }

        public Texture GetTexture()
        {
            return m_pTexture;
        }

        public float GetTextureWidth()
        {
            return m_fWidth;
        }

        public float GetTextureHeight()
        {
            return m_fHeight;
        }

        /// <summary>
        /// A loaded texture starts the count at 1; a failed load is logged and returns false.
        /// </summary>
        public bool CreateTexture(string szName)
        {
            m_szTexName = szName;

            Texture TexResource = (Texture)Resources.Load(szName, typeof(Texture));

            if (TexResource == null)
            {
                Debug.Log("Texture Not Loading:" + szName);
                return false;
            }

            m_pTexture = TexResource;

            m_fWidth = m_pTexture.width;
            m_fHeight = m_pTexture.height;
            AddTexture();
            return true;
        }
    }
}
