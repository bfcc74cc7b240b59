/*
 * Serializable record for one character, storing each sprite reference next to a separate string
 * name field.
 */
using System;
using UnityEngine;

[Serializable]
public class Character
{
    public string ID;
    public String Name;
    public Sprite Sprite;
    public String SpriteName;
    public Sprite HouseSprite;
    public String HouseSpriteName;
    public Sprite PinSprite;
    public string PinSpriteName;
}
