/*
 * Registers or clears a handler for scanned NFC tags and returns an NFC error state as text.
 * NFCStatus lists not supported, not enabled and working.
 */
using System;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public enum NFCStatus
    {
        NotSupported, NotEnabled, Working
    }

    public interface INfcService
    {
        void SetTagScannedHandler(EventHandler<NfcTag> newHandler);

        void ClearTagScannedHandlers();

        Task<String> GetNFCErrorState();
    }
}
