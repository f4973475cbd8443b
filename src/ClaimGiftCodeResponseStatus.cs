/// <summary>
/// AlreadyClaimed: this player claimed the code before. Used: the code was used up by others.
/// </summary>
public enum ClaimGiftCodeResponseStatus
{
	Ok,
	NotFound,
	AlreadyClaimed,
	Used
}
