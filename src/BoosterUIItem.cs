/*
 * Serializable booster entry pairing a type with a sprite and a name.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterUIItem
{
    [SerializeField]
    private BoosterType m_powerUpType;
    [SerializeField]
    private Sprite m_powerUpSprite;
    [SerializeField]
    private string m_powerUpName;
}
