/*
 * Data holder pairing a claim status with an array of prize entries.
 */
using Gii;
using Jm;

public class ClaimGiftCodeResponse
{
	public ClaimGiftCodeResponseStatus status;

	public PrizeData[] prizes;
}
