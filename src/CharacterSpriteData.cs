/*
 * Carries a character's sprite and house sprite into the map generator's Load.
 */
using UnityEngine;

public class CharacterSpriteData
{
    public Sprite HouseSprite;
    public Sprite CharacterSprite;
}
