/*
 * Fills the single gem purchase button when the player lacks gems: it reads the shortfall from
 * a_data, builds gem shop entries with localised text, and sends both in
 * POPULATE_SINGLE_GEM_PURCHASE_BUTTON.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class NotEnoughGemsCommand : AbstractCommand
{

    private ShopManager m_shopManager;
    private LocalisationData m_localisationData;
    private List<ShopUIDataItem> m_gemUIDataItems;
    /// <summary>
    /// Kept between executions: when a_data is empty the previous shortfall is sent again, and
    /// before any value arrives it is 0.
    /// </summary>
    private int m_gemsLacking;

    public NotEnoughGemsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_shopManager           = m_dependancyContainer.Get<ShopManager>();
        m_localisationData      = m_dependancyContainer.Get<LocalisationData>();
    }

    protected override void Execute(object[] a_data)
    {
        if(a_data.Length > 0)
            m_gemsLacking = (int)a_data[0];

        // Populate UI data for gem items
        m_gemUIDataItems = m_shopManager.GetGemItems(m_localisationData);

        m_messageService.Send("POPULATE_SINGLE_GEM_PURCHASE_BUTTON", new object[] { m_gemUIDataItems, m_gemsLacking });
    }
    
}
