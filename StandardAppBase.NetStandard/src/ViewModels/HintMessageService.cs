/*
 * Shows a hint at most once per account by keeping shown hints as bit flags in the
 * HintMessagesShown setting. A hint's bit is tested against the loaded settings, written back when
 * clear, and then the matching message is displayed.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;

namespace StandardAppBase.NetStandard.ViewModels
{
	public class HintMessageService
	{
		private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
		private readonly IMyUserDialogs _userDialogs;

		public HintMessageService(IAccountSettingsService<AccountSetting> _accountSettingsService, IMyUserDialogs userDialogs)
		{
			this._accountSettingsService = _accountSettingsService;
			_userDialogs = userDialogs;
		}

		/// <summary>
		/// Each value is a distinct bit, so several shown hints combine in one integer.
		/// </summary>
		public enum HintMessageType
		{ 
			TimeEntryClonedAsNewStopwatch=0x01,
			TapAddToAddNewTimeEntry=0x02
		}

		public void ShowHintMessageIfNotShownYet(HintMessageType messageType, params object[] stringFormatParameters)
		{
			var s = _accountSettingsService.Load();

			// Bit test: with HintMessagesShown = 0x01 and TapAddToAddNewTimeEntry (0x02), 0x01 &
			// 0x02 = 0, so the hint counts as unshown and the setting becomes 0x03.
			if ((s.HintMessagesShown & (int)messageType) == 0)
			{
				// The flag is stored before the message is shown, so the hint counts as shown once
				// this update runs.
				_accountSettingsService.Update(accountSetting => accountSetting.HintMessagesShown |= (int)messageType);
				switch (messageType)
				{
					case HintMessageType.TimeEntryClonedAsNewStopwatch :
					_userDialogs.ShowSuccess(PortableResources.A_new_timer_with_the_same_data_has_been_started_);
					break;
				}
			}
		}
	}
}
