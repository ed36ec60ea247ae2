/*
 * Adds nothing to TransactionData; it only gives that shape another type name.
 */
namespace Common.DbPropertyLayer
{
	public class FetchTransaction : TransactionData
	{
	}
}
