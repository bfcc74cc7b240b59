/*
 * Lets level editor buttons fire boosters through a launcher. Three slots map button presses to
 * booster types and show matching icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelEditorBoosterPlayerInput : MonoBehaviour
{

    [SerializeField] private BoosterLauncher m_boosterLauncher;
    [SerializeField] private List<Sprite> m_buttonIcons;
    [SerializeField] private List<Image> m_buttonImages;
    private int buttonIndex;
    BoosterType[] m_boosterButtonType = new BoosterType[3];

    public void ActivateBooster1()
    {
        ActivateBooster(0);
    }
    public void ActivateBooster2()
    {
        ActivateBooster(1);
    }
    public void ActivateBooster3()
    {
        ActivateBooster(2);
    }

    private void ActivateBooster(int a_boosterButtonIndex)
    {
        // Presses outside play mode are ignored.
        if (!Application.isPlaying)
            return;

        var boosterType = m_boosterButtonType[a_boosterButtonIndex];
        m_boosterLauncher.Activate(boosterType);
    }

    private void SetBoosterButton(BoosterType a_boosterType)
    {
        // Fills slots in turn, and after slot 2 the index wraps to 0, so a fourth call replaces
        // slot 0's type and icon.
        m_boosterButtonType[buttonIndex] = a_boosterType;
        SetButtonImage(buttonIndex, a_boosterType);
        buttonIndex += 1;

        if (buttonIndex > 2)
            buttonIndex = 0;
    }

    private void SetButtonImage(int buttonIndex,BoosterType a_boosterType)
    {
        // The booster type's enum value indexes the icon list, so icons must be ordered like
        // BoosterType.
        m_buttonImages[buttonIndex].sprite = m_buttonIcons[(int)a_boosterType];
    }

    void Update()
    {

    }
}
