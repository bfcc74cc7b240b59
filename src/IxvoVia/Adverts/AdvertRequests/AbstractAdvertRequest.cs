using System;

namespace IxvoVia.Adverts.AdvertRequests
{
	/// <summary>
	/// A request for an advert in a zone: its state and the events raised as the advert loads and shows.
	/// </summary>
	public abstract class AbstractAdvertRequest
	{
		public string CurrentAdvertZone { get; set; }
		public AdvertRequestState CurrentAdvertRequestState { get; set; }
		public AdvertZoneConfig CurrentAdvertZoneConfig { get; set; }
		public bool ShowOnSuccess { get; set; }
		public bool ShouldRequestAd { get; set; }

		/// <summary>
		/// The advert type of the zone.
		/// </summary>
		public AdvertTypeEnum AdvertType { get { return CurrentAdvertZoneConfig.m_advertType; } }

		/// <summary>
		/// The advert tag of the zone.
		/// </summary>
		public AdvertTagEnum AdvertTag { get { return CurrentAdvertZoneConfig.m_advertTag; } }

		public event Action OnAdLoadSuccess;
		public event Action OnAdLoadFailure;
		public event Action OnShowAd;
		public event Action OnAdCompleted;
		public event Action OnAdFailedToComplete;
		public event Action OnAdFinished;
		public event Action OnStartedAd;

		/// <summary>
		/// Shows the loaded advert through the AdvertManager.
		/// </summary>
		public virtual void ShowAd()
		{
			CurrentAdvertRequestState = AdvertRequestState.SHOWING_AD;
			OnAdShown();
			AdvertManager.Instance.ShowAd(this);
		}

		/// <summary>
		/// The advert is loaded: the request becomes REQUESTED_AD_READY and OnAdLoadSuccess is raised.
		/// </summary>
		public void AdLoaded()
		{
			CurrentAdvertRequestState = AdvertRequestState.REQUESTED_AD_READY;
			OnAdLoadSuccess?.Invoke();
		}

		public void AdLoadFailed()
		{
			OnAdLoadFailure?.Invoke();
		}

		public void OnAdShown()
		{
			OnShowAd?.Invoke();
		}

		public void AdStarted()
		{
			OnStartedAd?.Invoke();
		}

		public void AdCompleted()
		{
			OnAdCompleted?.Invoke();
		}

		public void AdFailedToComplete()
		{
			OnAdFailedToComplete?.Invoke();
		}

		public void AdFinished()
		{
			OnAdFinished?.Invoke();
		}

		/// <summary>
		/// Drops every listener and stops the request from being requested again.
		/// </summary>
		public void ClearAd()
		{
			ShouldRequestAd = false;
			OnAdLoadSuccess = null;
			OnAdLoadFailure = null;
			OnShowAd = null;
			OnAdCompleted = null;
			OnAdFailedToComplete = null;
			OnAdFinished = null;
			OnStartedAd = null;
		}
	}
}
