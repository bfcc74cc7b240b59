/*
 * Lays out a stack of package images, where each container slot either shows one package of the
 * stack or is hidden. Each package's type code picks a sprite from the sprite data and a size. The
 * special package is shifted into a second range of codes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StackDisplay : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_packageContainers;

    [SerializeField]
    private List<Sprite> m_cubeSprites;

    [SerializeField]
    private List<Sprite> m_rectSprites;

    [SerializeField]
    private List<Sprite> m_horzSprites;

    [SerializeField]
    private Sprite m_cubeSpecialSprite;

    [SerializeField]
    private Sprite m_rectSpecialSprite;

    [SerializeField]
    private Sprite m_horzSpecialSprite;

    [SerializeField]
    private PackageSpritesData m_packageSpriteData;
    
    [SerializeField]
    private float m_cubeWidth = 40.0f;

    [SerializeField]
    private float m_rectWidth = 80.0f;
    
    /// <summary>
    /// Slots past the end of the stack are hidden, and a special index outside the stack marks no
    /// package. For a type 1 package at the special index the code becomes 4, which gives an 80 by
    /// 40 slot with the default widths.
    /// </summary>
    public void PopulateStack(Stack a_stack, int a_specialPackageIndex)
    {
        for(int i = 0; i < m_packageContainers.Count; i++)
        {
            bool t_displayPackage = true;
            if(i >= a_stack.Packages.Count)
            {
                t_displayPackage = false;
            }
            else
            {
                int t_type = a_stack.Packages[i];

                if (i == a_specialPackageIndex) t_type += 3;

                SetPackageType(m_packageContainers[i], t_type);
            }

          m_packageContainers[i].gameObject.SetActive(t_displayPackage);
        }
    }

    private void SetPackageType(GameObject a_packageContainer, int a_type)
    {
        Sprite t_newSprite = m_cubeSpecialSprite;
        RectTransform t_transform = a_packageContainer.GetComponent<RectTransform>();

        t_newSprite = m_packageSpriteData.GetRandomSpriteByType((PackageType)a_type);
        // Codes 0 and 3 are square (cube width each way), 1 and 4 are wide (rect width by cube
        // width), and 2 and 5 are tall; any other code keeps the previous size.
        switch (a_type)
        {
            case 0:
                t_transform.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;
            case 1:
                t_transform.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;
            case 2:
                t_transform.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;
            case 3:
                t_transform.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;
            case 4:
                t_transform.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;
            case 5:
                t_transform.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;
            default:
                break;
        }

        a_packageContainer.GetComponent<Image>().sprite = t_newSprite;
    }

	/// <summary>
	/// True for codes 3, 4 and 5, the range PopulateStack produces by adding 3 for the special
	/// package.
	/// </summary>
	public bool GetIfPackageTypeIsSpecial(int a_type)
	{
		int t_cubeSpecialIndex = 3;
		int t_rectSpecialIndex = 5;
		int t_horzSpecialIndex = 4;

		if (a_type == t_cubeSpecialIndex || a_type == t_rectSpecialIndex || a_type == t_horzSpecialIndex)
		{
			return true;
		}

		return false;
	}
}
