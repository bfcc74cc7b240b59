/*
 * Puts a given house sprite and character sprite onto two scene SpriteRenderers in one call; both
 * renderers must be assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterHouseSpriteUpdater: MonoBehaviour
{
    [SerializeField] private SpriteRenderer CharacterSprite;
    [SerializeField] private SpriteRenderer HouseSprite;


    public void UpdateSprites(Sprite a_houseSprite, Sprite a_characterSprite)
    {

        // Replace sprites on the models
        HouseSprite.sprite = a_houseSprite;
        CharacterSprite.sprite = a_characterSprite;
    }
}
