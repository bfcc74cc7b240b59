using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DepotSpriteUpdater : MonoBehaviour
{
    [SerializeField] private SpriteResolver m_depotSpriteResolver;
    [SerializeField] private List<SpriteTransformMapping> m_spriteRectTransformMap;

    [Serializable]
    public class SpriteTransformMapping
    {
        /// <summary>
        /// Compared with a_spriteName by exact, case-sensitive string equality.
        /// </summary>
        public string SpriteName;
        public Vector3 Position;
        public Vector3 Scale;
    }

    public void UpdateSpriteName(string a_spriteName)
    {
        // Replace the sprite on the model
        m_depotSpriteResolver.TargetSpriteName = a_spriteName;

        // See if we need to make any modifications to the depots rect transform
        foreach (var mapping in m_spriteRectTransformMap)
        {
            if (mapping.SpriteName != a_spriteName)
            {
                continue;
            }

            // We found the sprite from the sprite resolver, let's update the local position
            m_depotSpriteResolver.gameObject.transform.localPosition = mapping.Position;
            m_depotSpriteResolver.gameObject.transform.localScale = mapping.Scale;
            break;
        }
    }
}
