/*
 * Copies booster sprites onto a fixed list of images, pairing each image with the list item at the
 * same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPowerupContainerPanel : MonoBehaviour
{
    [SerializeField]
    private List<Image> m_powerupImages;

    /// <summary>
    /// a_powerupData needs at least as many items as there are images; extra items are ignored.
    /// </summary>
    public void SetContainersPowerups(List<BoosterUIDataItem> a_powerupData)
    {
        int t_index = 0;
        foreach (Image powerup in m_powerupImages)
        {
            powerup.sprite = a_powerupData[t_index++].Sprite;
        }
    }
}
