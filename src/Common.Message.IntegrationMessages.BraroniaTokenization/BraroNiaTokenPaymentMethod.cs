/*
 * Enumerates payment method values, with implicit numbers from zero.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
	public enum BraroNiaTokenPaymentMethod
	{
		/// <summary>
		/// Reordering members changes their numbers: CARD 0, CARDTOKEN 3.
		/// </summary>
		CARD,
		WALLET,
		BACC,
		CARDTOKEN
	}
}
