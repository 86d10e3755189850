/*
 * Swaps the shader and tint of a kart's VertexLit materials, fades their colour back toward white,
 * then restores the earlier shaders. pKart must be set before MakeDark. MakeDark caches the
 * renderers and original shader names that LerpColors and SetToOrginalShaders read. Restoring
 * clears the cache for the next MakeDark.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class MaterialEffect
{

    // PRIVATE

    private Hashtable mRendererMats   = new Hashtable();
    private Component[] mRenderers    = null;
    
    private Transform mKart           = null;
    
    // PUBLIC
    public Shader   _NewShader;
    public Shader   _OldShader;
    public Shader   _OldShaderDS;
    public Color    _MaterialColor;

    // PROPERTY
    public Transform pKart
    {
        set
        {
            mKart = value;
        }
    }
   
    // MEthods
    public void MakeDark()
    {
        mRenderers = mKart.GetComponentsInChildren(typeof(Renderer));
        
        int counter = 0;
        
        foreach(Component r in mRenderers)
        {
            Material[] mats = r.renderer.materials;
            
            // Cache materials.
            foreach(Material m in mats)
            {
                string shadername = m.shader.name;
                
                if(shadername.Contains("VertexLit"))
                {
                    // Keys are the material name plus a running counter, e.g. two materials named
                    // Body become Body-0 and Body-1, so duplicate names do not make Hashtable.Add
                    // throw; the value keeps the original shader name for the DS check on restore.
                    mRendererMats.Add(m.name + "-" + counter, m.shader.name);
                    m.shader = _NewShader;
                    m.color  = _MaterialColor;
                    ++counter;
                }
            }
        }
    }
    
    public void LerpColors(float totalTime, float elapsedTime)
    {
        if(mRendererMats.Count > 0)
        {
            foreach(Component r in mRenderers)
            {
                Material[] mats = r.renderer.materials;
                
                foreach(Material m in mats)
                {
                    if(m.HasProperty("_Color"))
                    {
                        // Color.Lerp clamps its factor, so with totalTime 2, an elapsedTime of 1
                        // gives the colour halfway to white and anything from 2 on gives pure
                        // white; every material with _Color is tinted, not only the swapped ones.
                        Color col = Color.Lerp(_MaterialColor, Color.white, elapsedTime / totalTime);
                        m.color  = col;
                    }
                }                
                
            }            
        }
    }
    
    public void SetToOrginalShaders()
    {
        if(mRendererMats.Count > 0)
        {
            foreach(Component r in mRenderers)
            {
                Material[] mats = r.renderer.materials;
                
                foreach(Material m in mats)
                {   
                    DictionaryEntry shader = new DictionaryEntry("Default","SelfLit");
                    bool foundShader = false;
                    foreach(DictionaryEntry de in mRendererMats)
                    {
                        string str = de.Key.ToString();
                        
                        // Matching is by substring, so the first cached key containing the
                        // material name wins; the placeholder entry above is never applied,
                        // because foundShader stays false without a match.
                        if(str.Contains(m.name))
                        {
                            shader  = de;
                            foundShader = true;
                            break;
                        }
                    }
                    
                    if(foundShader)
                    {
                        // A matched material whose recorded shader name contains DS gets
                        // _OldShaderDS; any other matched material gets _OldShader.
                        if(shader.Value.ToString().Contains("DS"))
                            m.shader = _OldShaderDS;
                        else
                            m.shader = _OldShader;
                    }
                }                
            }    
            
            mRendererMats.Clear();
        }
    }
}
