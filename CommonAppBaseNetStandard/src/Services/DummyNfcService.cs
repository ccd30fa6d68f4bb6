/*
 * Implements the NFC service interface with no effect: handlers are neither stored nor called, and
 * the error state query completes with null.
 */
using CommonAppBaseNetStandard.PlatformServices;
using System;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.Services
{
    public class DummyNfcService : INfcService
    {
        public void SetTagScannedHandler(EventHandler<NfcTag> newHandler)
        {
        }

        public void ClearTagScannedHandlers()
        {
        }

        public async Task<string> GetNFCErrorState()
        {
            return null;
        }
    }
}
