/*
 * Clips renderers under this object to the world rectangle of the nearest parent RectMask2D by
 * writing its bounds into four shader float properties. Awake gathers the child renderers and
 * builds a static property-id cache. ChangeMaterialMask, also run when the parent changes, reads
 * the mask corners and skips the update when the bounds are unchanged. Otherwise it sets the
 * floats on per-renderer materials, which OnDestroy later destroys.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIEffectController : MonoBehaviour
{
    private Renderer[] m_Renderers;
    private List<Material> m_Materials;
    /// <summary>
    /// These start at the same ±10 defaults ChangeMaterialMask uses when no RectMask2D is found, so
    /// a first call without a mask changes nothing.
    /// </summary>
    private float m_MinX = -10;
    private float m_MinY = -10;
    private float m_MaxX = 10;
    private float m_MaxY = 10;
    private readonly float m_CompareEps = 0.001f;
    private static List<string> s_ShaderPropertys = new List<string>
    {
        "_MinX",
        "_MinY",
        "_MaxX",
        "_MaxY",
    };
    /// <summary>
    /// Shared by all instances and filled once by the first Awake.
    /// </summary>
    private static Dictionary<string, int> s_ShaderPropertyToID = null;
    private void Awake()
    {
        m_Renderers = GetComponentsInChildren<Renderer>(true);

        if(s_ShaderPropertyToID == null)
        {
            s_ShaderPropertyToID = new Dictionary<string, int>();
            for(int i = 0; i < s_ShaderPropertys.Count;++i)
            {
                s_ShaderPropertyToID[s_ShaderPropertys[i]] = Shader.PropertyToID(s_ShaderPropertys[i]);
            }
        }
    }

    public void ChangeMaterialMask()
    {
        float fMinX = -10;
        float fMinY = -10;
        float fMaxX = 10;
        float fMaxY = 10;

        RectMask2D rectMask = GetComponentInParent<RectMask2D>();
        if (rectMask)
        {
            Vector3[] w = new Vector3[4];
            RectTransform rect = rectMask.rectTransform;
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so w[0] is the
            // minimum corner and w[2] the maximum.
            rect.GetWorldCorners(w);
            fMinX = w[0].x;
            fMinY = w[0].y;
            fMaxX = w[2].x;
            fMaxY = w[2].y;
        }

        if (Mathf.Abs(fMinX - m_MinX) < m_CompareEps
            && Mathf.Abs(fMinY - m_MinY) < m_CompareEps
            && Mathf.Abs(fMaxX - m_MaxX) < m_CompareEps
            && Mathf.Abs(fMaxY - m_MaxY) < m_CompareEps)
            return;

        m_MinX = fMinX;
        m_MinY = fMinY;
        m_MaxX = fMaxX;
        m_MaxY = fMaxY;

        if (m_Materials == null)
            m_Materials = new List<Material>();

        for (int i = 0; i < m_Renderers.Length; ++i)
        {
            Renderer r = m_Renderers[i];
            bool hasProperty = true;

            for (int j = 0; j < s_ShaderPropertys.Count; ++j)
            {
                // The shared material is checked, so renderers whose shader lacks any clip
                // property are skipped without a per-renderer copy.
                if (!r.sharedMaterial.HasProperty(s_ShaderPropertyToID[s_ShaderPropertys[j]]))
                {
                    hasProperty = false;
                    break;
                }
            }

            if (!hasProperty)
                continue;

            // Reading Renderer.material gives this renderer its own material instance, which is
            // why those instances are collected for OnDestroy.
            r.material.SetFloat(s_ShaderPropertyToID["_MinX"], fMinX);
            r.material.SetFloat(s_ShaderPropertyToID["_MinY"], fMinY);
            r.material.SetFloat(s_ShaderPropertyToID["_MaxX"], fMaxX);
            r.material.SetFloat(s_ShaderPropertyToID["_MaxY"], fMaxY);

            m_Materials.Add(r.material);
        }
    }

    void OnTransformParentChanged()
    {
        ChangeMaterialMask();
    }

    void OnDestroy()
    {
        if (m_Materials != null)
        {
            for (int i = 0; i < m_Materials.Count; ++i)
            {
                // Destroys the material instances created through Renderer.material.
                Destroy(m_Materials[i]);
            }
        }
    }
}
