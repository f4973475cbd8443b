public class ValidateSyncAccountResponseData
{
	/// <summary>
	/// OK and SUCCESS are two names for the same answer.
	/// </summary>
	public enum Status
	{
		OK = 0,
		SUCCESS = OK
	}

	public Status status;
	/// <summary>
	/// True when the platform account already belongs to another player.
	/// </summary>
	public bool existingAccount;
}
