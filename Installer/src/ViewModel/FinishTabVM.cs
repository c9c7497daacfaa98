/*
 * Picks the finish page's headline and label from the success flag, raising notifications for both
 * only when the flag actually changes.
 */
using Lantavex.Base;
using Installer.Resources;

namespace Installer.ViewModel {
	class FinishTabVM : VMBase {
		private bool _isSuccess;

		public bool IsSuccessfull {
			get => _isSuccess;
			set {
				if (SetProperty(ref _isSuccess, value)) {
					RaisePropertyChanged(nameof(Headline));
					RaisePropertyChanged(nameof(Label));
				}
			}
		}

		public string Headline => _isSuccess ? Constants.FinishSuccessTabHeadline : Constants.FinishFailureTabHeadline;
		public string Label => _isSuccess ? Constants.FinishSuccessTabLabel : Constants.FinishFailureTabLabel;
	}
}
