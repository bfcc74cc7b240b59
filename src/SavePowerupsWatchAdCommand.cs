using System.Collections;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;
using UnityEngine;

/// <summary>
/// The game-over panel's advert button: a GAME_OVER rewarded advert, watched to the end, gives back the boosters used in
/// the run and shows the game-over panel again, now offering the retry. A skipped or missing advert gives nothing. As
/// in the other advert commands, the result is handled one frame after the advert ends.
/// </summary>
public class SavePowerupsWatchAdCommand : AbstractCommand
{
	private LocalisationData m_localisationData;
	private BoosterManager m_boosterManager;
	private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest;

	public SavePowerupsWatchAdCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
	}

	protected override void Execute(object[] a_data)
	{
		m_messageService.Send("AD_AUDIO_ACTIVE", false);
		if (m_beanRewardedAdvertRequest != null)
		{
			m_beanRewardedAdvertRequest.ClearAd();
		}
		m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(AdvertZones.GAME_OVER, m_localisationData.AdvertLoading,
			m_localisationData.NoAdvertSorry, m_localisationData.AdvertNotAvailable, m_messageService,
			a_onAdLoadFailure: OnWatchedAdUnSuccessfully, a_onAdCompleted: OnWatchedAdSuccessfully, a_onAdFailedToComplete: OnWatchedAdUnSuccessfully);
		AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);
	}

	private IEnumerator WatchedAdFrameDelay(bool a_success)
	{
		yield return new WaitForEndOfFrame();

		m_messageService.Send("AD_AUDIO_ACTIVE", true);
		m_beanRewardedAdvertRequest.ClearAd();
		m_beanRewardedAdvertRequest = null;
		if (a_success)
		{
			m_boosterManager.ReturnUsedBoosters();
			m_messageService.Send("GAME_FAIL_STATE");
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
}
