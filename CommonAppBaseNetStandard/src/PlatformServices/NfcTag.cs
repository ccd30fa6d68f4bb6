/*
 * Carries the properties reported for a scanned NFC tag and exposes its identifier as text.
 */
using System.Collections;
using System.Text;

namespace CommonAppBaseNetStandard.PlatformServices
{
	public struct NfcTag
	{
		public IList TechList { get; set; }
		public bool IsNdefSupported { get; set; }
		public bool IsWriteable { get; set; }
		public bool IsConnected { get; set; }
		public byte[] Id { get; set; }
		public int MaxSize { get; set; }

		/// <summary>
		/// Appends each byte's decimal value with no separator, so an Id of {4, 165, 0} yields
		/// "41650".
		/// </summary>
		public string IdString
		{
			get
			{
				var stringBuilder = new StringBuilder();
				foreach (var singleByte in Id)
				{
					stringBuilder.Append(singleByte.ToString());
				}
				return stringBuilder.ToString();
			}
		}
	}
}
