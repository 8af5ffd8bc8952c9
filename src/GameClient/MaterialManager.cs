/*
 * Pools material instances per template name. Start reads a MaterialDesc, creates an empty list
 * for each template keyed by the template material's name, and initialises the shader rules.
 * CreateMaterial returns the most recently freed instance for that name when one exists, otherwise
 * it instantiates the template, and it reports the item's priority and slot either way.
 * FreeMaterial maps an instance back to its pool by removing "(Clone)" from its name, clears its
 * shader rules and stores it; instances without a pool are destroyed. Before Start, CreateMaterial
 * returns null.
 */
using SLua;
using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    public class MaterialManager : Singleton<MaterialManager>
    {
        private MaterialDesc _materialDesc = null;
        private ShaderRuleDesc _shaderRuleDesc = null;
        private Dictionary<string, List<Material>> _materialPool = new Dictionary<string, List<Material>>();

        public MaterialManager()
        {
            
        }

        public static MaterialManager GetInstance()
        {
            return Instance;
        }

        public void Start(MaterialDesc materialDesc, ShaderRuleDesc shaderRuleDesc)
        {
            _materialDesc = materialDesc;
            if (_materialDesc != null)
            {
                _materialDesc.Init();

                for (int i = 0; i < _materialDesc.GetMaterialCount(); ++i)
                {
                    MaterialDesc.MaterialItem item = _materialDesc.GetMaterialItemByIndex(i);
                    if (item != null)
                    {
                        // Dictionary.Add throws if two items share a material name, or if Start
                        // runs again with names already present.
                        _materialPool.Add(item._material.name, new List<Material>());
                    }
                }
            }

            _shaderRuleDesc = shaderRuleDesc;
            if (_shaderRuleDesc != null)
            {
                _shaderRuleDesc.Init();
            }
        }

        public Material CreateMaterial(string name, out int priority, out int slot)
        {
            // Zero is what callers get for priority and slot whenever null is returned.
            priority = 0;
            slot = 0;

            if (_materialDesc == null)
            {
                return null;
            }

            MaterialDesc.MaterialItem item = _materialDesc.GetMaterialItem(name);
            if (item == null)
            {
                return null;
            }

            priority = item._priority;
            slot = item._slot;

            List<Material> list = null;
            if (_materialPool.TryGetValue(name, out list))
            {
                if (list.Count > 0)
                {
                    // Taking from the end makes the pool last-in-first-out, and RemoveAt at the
                    // end does not shift the rest of the list.
                    Material ret = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);

                    return ret;
                }
            }

            return GameObject.Instantiate(item._material);
        }

        public void FreeMaterial(Material material)
        {
            if (material == null)
            {
                return;
            }

            List<Material> list = null;
            // Instantiated materials carry a "(Clone)" suffix, so "Water(Clone)" is looked up as
            // "Water".
            if (_materialPool.TryGetValue(material.name.Replace("(Clone)", string.Empty), out list))
            {
                // Rules are cleared before pooling so the next CreateMaterial caller gets the
                // instance without rules left by an earlier ApplyRule.
                ClearRule(material);
                list.Add(material);
            }
            else
            {
                GameObject.Destroy(material);
            }
        }

        public void ApplyRule(Material material, Material parent)
        {
            if (_shaderRuleDesc == null)
            {
                return;
            }

            _shaderRuleDesc.ApplyRule(material, parent);
        }

        public void ClearRule(Material material)
        {
            if (_shaderRuleDesc == null)
            {
                return;
            }

            _shaderRuleDesc.ClearRule(material);
        }
    }
}
