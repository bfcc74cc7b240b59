/*
 * Unlocks a loot box item by rewarded ad: the item from a_data[0] is stored in LootBoxManager, ad
 * audio is turned off and a DOUBLE_LOOT ad is requested. Ad callbacks wait for end of frame on the
 * message service's coroutine runner, then either unlock the stored item and announce completion
 * or just restore audio; both paths clear the request.
 */
using System.Collections;

using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;

using UnityEngine;

public class PressedLootBoxWatchAdCommand : AbstractCommand
{
	private LootBoxManager m_lootBoxManager;
	private LocalisationData m_localisationData;

    /// <summary>
    /// Holds the live request so a new Execute can clear an earlier one and the completion paths
    /// can clear and drop it.
    /// </summary>
    private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest;

	public PressedLootBoxWatchAdCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_lootBoxManager = a_dependancyContainer.Get<LootBoxManager>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
	}

	protected override void Execute(object[] a_data)
	{
        // Stored before the ad is requested because UnlockItem, called on completion, takes no
        // item argument.
        GCGameItemBase gameItem = (GCGameItemBase)a_data[0];
        m_lootBoxManager.SetItemToUnlock(gameItem);

		m_messageService.Send("AD_AUDIO_ACTIVE", false);

        if(m_beanRewardedAdvertRequest != null)
        {
            m_beanRewardedAdvertRequest.ClearAd();
        }

        // The fail callback is passed in two positions and the success callback in one; each
        // callback this command supplies ends in OnAdFail or OnLootboxAdComplete.
        m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(
            AdvertZones.DOUBLE_LOOT, 
            (string)m_localisationData.AdvertLoading, 
            (string)m_localisationData.NoAdvertSorry, 
            (string)m_localisationData.AdvertNotAvailable, 
            m_messageService,
            false, 
            null, 
            OnWatchedAdUnSuccessfully, 
            null, 
            OnWatchedAdSuccessfully, 
            OnWatchedAdUnSuccessfully,
            null,
            true
        );

        AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);

		AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.DOUBLE_LOOT);
    }

	private void OnAdFail()
	{
		m_messageService.Send("AD_AUDIO_ACTIVE", true);
        ClearRewardedAdListeners();
	}

	private void OnLootboxAdComplete()
	{
		m_lootBoxManager.UnlockItem ();

		m_messageService.Send("ON_LOOT_BOX_REWARDED_AD_COMPLETE");

        m_messageService.Send("AD_AUDIO_ACTIVE", true);

        ClearRewardedAdListeners();

        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.DOUBLE_LOOT);
	}

    private IEnumerator WatchedAdFrameDelay(bool success)
    {
        //Just to make sure there is no race conditions with the display of adverts and destruction
        //Stops the app crashing if they are watching more than one ad
        if (m_messageService != null)
        {
            yield return new WaitForEndOfFrame();

            if (success)
            {
                OnLootboxAdComplete();
            }
            else
            {
                OnAdFail();
            }
        }
    }

    private void OnWatchedAdSuccessfully()
    {
        m_messageService.StartCoroutine(WatchedAdFrameDelay(true));
    }

    private void OnWatchedAdUnSuccessfully()
    {
        m_messageService.StartCoroutine(WatchedAdFrameDelay(false));
    }

    private void ClearRewardedAdListeners()
    {
        if (m_beanRewardedAdvertRequest != null)
        {
            m_beanRewardedAdvertRequest.ClearAd();
            m_beanRewardedAdvertRequest = null;
        }
    }
}
