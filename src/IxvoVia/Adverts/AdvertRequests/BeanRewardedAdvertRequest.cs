/*
 * A rewarded advert request that shows its ad only after ShowAdWhenReady has been called and the
 * state is REQUESTED_AD_READY. The constructor sets the zone, the INIT state and the zone config,
 * and stores the popup texts and caller callbacks. It then attaches its own handlers to the base
 * events. ShowAdWhenReady raises OnShowAdPressed, asks for a loading screen and tries ShowAd. If
 * the ad is not ready yet, the OnAdLoadSuccess handler calls ShowAd later. On load failure the
 * loading screen is hidden and a not-available popup is requested. Every popup is driven by a
 * named message sent through MessageService.
 */
using System;
using UnityEngine;

namespace IxvoVia.Adverts.AdvertRequests {
    public class BeanRewardedAdvertRequest : AbstractAdvertRequest {
        private PopupManager.PopUpConfig m_adLoadingPromptConfig;
        /// <summary>
        /// Set to true on the first ShowAdWhenReady call and never reset here, so later calls
        /// return early and ShowAd is allowed to proceed.
        /// </summary>
        private bool m_setShowAdWhenReady;

        private string m_advertLoadingText;
        private string m_advertLoadFailedTitleText;
        private string m_advertLoadFailedBodyText;

        private MessageService m_messageService;

        public BeanRewardedAdvertRequest(string a_advertZone, string a_advertLoadingText, 
                                         string a_advertLoadFailedTitleText, string a_advertLoadFailedBodyText, 
                                         MessageService a_messageService, bool a_showOnSuccess = false, Action a_onAdLoadSuccess = null, 
                                         Action a_onAdLoadFailure = null, Action a_onShowAd = null,
                                         Action a_onAdCompleted = null, Action a_onAdFailedToComplete = null,
                                         Action a_onShowAdPressed = null, bool a_activatePopupOnInit = true) {
            //initial settings for the request
            CurrentAdvertZone = a_advertZone;
            CurrentAdvertRequestState = AdvertRequestState.INIT;
            CurrentAdvertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);

            this.m_advertLoadingText = a_advertLoadingText;
            this.m_advertLoadFailedTitleText = a_advertLoadFailedTitleText;
            this.m_advertLoadFailedBodyText = a_advertLoadFailedBodyText;

            ShowOnSuccess = a_showOnSuccess;
            ShouldRequestAd = true;

            this.m_messageService = a_messageService;

            // Caller callbacks are added before AddListeners, so on each event they run before
            // this class's own handlers. A null argument adds nothing.
            OnAdLoadSuccess += a_onAdLoadSuccess;
            OnAdLoadFailure += a_onAdLoadFailure;
            OnShowAd += a_onShowAd;
            OnAdCompleted += a_onAdCompleted;
            OnAdFailedToComplete += a_onAdFailedToComplete;
            OnShowAdPressed += a_onShowAdPressed;
            
            AddListeners();

            // With the default of true, the loading screen appears at once and the ad shows as
            // soon as it is ready.
            if (a_activatePopupOnInit) {
                ShowAdWhenReady();
            }
        }

        private void AddListeners() {
            // Each handler is removed before it is added, so calling AddListeners again still
            // leaves a single subscription.
            OnAdLoadFailure -= ClearWaitingForAdPopup;
            OnAdLoadFailure += ClearWaitingForAdPopup;

            OnAdLoadFailure -= ShowPopupAdNotAvailable;
            OnAdLoadFailure += ShowPopupAdNotAvailable;
            
            OnAdLoadSuccess -= ShowAd;
            OnAdLoadSuccess += ShowAd;

            OnAdFinished -= ClearWaitingForAdPopup;
            OnAdFinished += ClearWaitingForAdPopup;

            OnAdCompleted -= ClearWaitingForAdPopup;
            OnAdCompleted += ClearWaitingForAdPopup;

            OnAdFailedToComplete -= ClearWaitingForAdPopup;
            OnAdFailedToComplete += ClearWaitingForAdPopup;

            OnStartedAd -= EnableAdvertLoadingScreenCloseButton;
            OnStartedAd += EnableAdvertLoadingScreenCloseButton;
        }

        public void ShowAdWhenReady() {
            if (m_setShowAdWhenReady) {
                return;
            }

            m_setShowAdWhenReady = true;

            if (OnShowAdPressed != null) {
                OnShowAdPressed();
            }

            ShowWaitingPopup();
            // An advert that loaded before this call is shown now.
            ShowAd();
        }

        public override void ShowAd() {
            // Shown only once ShowAdWhenReady has been called. State changes to SHOWING_AD before
            // the manager is called, so a repeat call during showing returns here.
            if (!m_setShowAdWhenReady || CurrentAdvertRequestState != AdvertRequestState.REQUESTED_AD_READY) {
                return;
            }

            CurrentAdvertRequestState = AdvertRequestState.SHOWING_AD;

            OnAdShown();
            AdvertManager.Instance.ShowAd(this);

            // LastShownAdvertTime moves forward to now minus InterstitialDelay plus
            // RewardedAdvertInterstitialDelay, and never moves backward. For example, now 100 with
            // delays 60 and 30 gives 70, so a stored 50 becomes 70 while a stored 80 stays.
            float l_tempMovedLastShownAdvertPosition = Time.realtimeSinceStartup - AdvertHelper.InterstitialDelay + AdvertHelper.RewardedAdvertInterstitialDelay;

            if (AdvertHelper.LastShownAdvertTime <= l_tempMovedLastShownAdvertPosition) {
                AdvertHelper.LastShownAdvertTime = l_tempMovedLastShownAdvertPosition;
            }
        }

        private void ShowWaitingPopup() {
            m_messageService.Send("SHOW_ADVERT_LOADING_SCREEN");

        }

        private void ClearWaitingForAdPopup() {
            m_messageService.Send("HIDE_ADVERT_LOADING_SCREEN");
        }

        private void ShowPopupAdNotAvailable() {
            // The failure title and body given at construction are passed as message arguments.
            m_messageService.Send("SHOW_ADVERT_NOT_AVAILIABLE_SCREEN", m_advertLoadFailedTitleText, m_advertLoadFailedBodyText);
        }

        private void EnableAdvertLoadingScreenCloseButton() {
            // Runs on OnStartedAd, so the loading screen offers a close button only once the ad
            // has started.
            m_messageService.Send("ENABLE_ADVERT_LOADING_SCREEN_CLOSE_BUTTON");
        }

        public event Action OnShowAdPressed;

        private enum RewardedAdRequestState {
            AWAKE,
            READY
        }
    }
}
