/*
 * Plain data holder for a user's money, bank balance, tickets, card count and VIP values, extended
 * by SUserBaseInfo.
 */
using _Define;


public class SUserBankInfo
{
	public long iExperience;
	public long iMoney;
	public long iBank;
	public int iTreasure;
	public int iMatchTicket;
	public int iExchangeBill;
	public int iCardNum;

	public int iVipLevel;
	public long iVipExp;
}
